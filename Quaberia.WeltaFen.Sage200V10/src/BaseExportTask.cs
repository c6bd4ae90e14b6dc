/*
 * Writes database rows to one XML file, one serialized record of type T per exported item.
 * RunInternal calls a derived class's Configure to build the select query and the Modified/New
 * filters, then adds the export-setting filter and the user's joins, filters and extra columns,
 * counts the matching rows, and calls ProcessRow for each row it reads. ProcessRow fills _record,
 * and SerializeCurrentRecord appends it under the Company wrapper, with an optional byte-level
 * cleanse when serialization fails. Extra columns are matched to object types by source table so
 * their values can be attached as custom fields. OpLock and creation-time watermarks advance
 * during processing and are saved to ExportSettings only after a successful run.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms.Design;
    using System.Xml;
    using System.Xml.Serialization;
    using WeltaFen.Sage200V10.Extensions;
    using WeltaFen.Objects;
    using WeltaFen.Sage200V10.Objects;
    using Quaberia.Core;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Database.SqlBuilder;
    using Quaberia.Database.SqlBuilder.Enums;
    using Quaberia.Database.SqlBuilder.Objects;

    /// <summary>
    /// A standard base task instance to provide basic query support with a customisable export filter on a base XML serializble object
    /// </summary>
    /// <typeparam name="T">The base object type to serialize</typeparam>
    [Serializable]
    public abstract class BaseExportTask<T> : BaseSage200Task where T : class
    {
        /// <summary>
        /// Writer for the output file, created inside RunInternal's using block;
        /// SerializeCurrentRecord writes finished records to it, so it only has a target during a
        /// run.
        /// </summary>
        [XmlIgnore]
        private XmlWriter _xmlWriter = null;

        /// <summary>
        /// Serializer for T, created fresh at the start of each run and cleared in RunInternal's
        /// finally block.
        /// </summary>
        [XmlIgnore]
        private XmlSerializer _xmlSerializer = null;

        /// <summary>
        /// The file the exported data will be written to.
        /// </summary>
        [Category("File Settings"), DisplayName("Output File"), Description("The file the exported data will be written to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// The export settings object used to determine which records will be exported and to generate the outcount for a query
        /// </summary>
        [Category("Export Settings"), DisplayName("Records to Export"), Description("Used to determine whether new, modified or all records will be exported"), TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        /// <summary>
        /// Settings to allow exporting additional information and filtering of the data
        /// </summary>
        [Category("Export Settings"), DisplayName("Query Settings"), Description("Settings to allow exporting additional information and filtering of the data."), TypeConverter(typeof(ExpandableObjectConverter))]
        public QuerySettings QuerySettings { get; set; }

        /// <summary>
        /// Settings to allow cleansing of invalid characters in the data during serialization
        /// </summary>
        [Category("Export Settings"), DisplayName("Characters To Cleanse"), Description("Settings to allow cleansing of invalid characters in the data during serialization. " +
            "These should be provided as the characters would appear in XML. E.g. &&#x0; for the 0x00 character."), Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), TypeConverter(typeof(CleanseCharacterListConverter))]
        public List<string> CleanseCharacters { get; set; }

        /// <summary>
        /// Passed to the ExecuteReader calls for the identifier query and the main query; the count
        /// queries are run without it.
        /// </summary>
        [Category("Export Settings"), DisplayName("Query Timeout"), Description("Length of time (in seconds) to allow the underlying query to run.")]
        public int? QueryTimeout { get; set; }

        [Browsable(false)]
        public string Query { get; set; }

        /// <summary>
        /// Upgrade maps this flag onto ExportSettings.ExportType for settings saved before
        /// ExportSettings held that choice.
        /// </summary>
        [Browsable(false)]
        public bool ExportAll { get; set; }

        /// <summary>
        /// Upgrade copies this value into ExportSettings.OpLock for settings saved before
        /// ExportSettings held it.
        /// </summary>
        [Browsable(false)]
        public Int64 OpLock { get; set; }

        /// <summary>
        /// Built by Configure, which must select at least one column. RunInternal then appends the
        /// export-setting where clauses, joins, filters and custom columns to it.
        /// </summary>
        [XmlIgnore]
        protected SelectQuery _selectQuery = null;

        /// <summary>
        /// Clone of the select query that keeps only its first column and no ordering; it is
        /// wrapped in count(*) to set InCount.
        /// </summary>
        [XmlIgnore]
        private SelectQuery _countQuery = null;

        /// <summary>
        /// Where clauses used when ExportType is Modified. If they are left null,
        /// GetExportSettingWhereClause gives an empty list and no filter is added.
        /// </summary>
        [XmlIgnore]
        protected List<WhereClause> _modifiedWhere = null;

        /// <summary>
        /// Schema of the main reader. Row i describes result column i and supplies its ColumnName
        /// and BaseTableName for custom-field mapping.
        /// </summary>
        [NonSerialized]
        protected DataTable _schemaTable = null;

        /// <summary>
        /// Backing field for AlternateConnection, disposed and cleared at the end of every run.
        /// </summary>
        private SqlConnection _connection = null;

        /// <summary>
        /// Where clauses used when ExportType is New; null adds no filter.
        /// </summary>
        [XmlIgnore]
        internal List<WhereClause> _newWhere = null;

        /// <summary>
        /// Reader positioned on the row being processed, set just before each ProcessRow call;
        /// custom field values are read from it by column index.
        /// </summary>
        [XmlIgnore]
        protected SqlDataReader _row;

        /// <summary>
        /// Progress sink for the current run; it is cleared in the finally block, so it is only
        /// usable while RunInternal is running.
        /// </summary>
        [XmlIgnore]
        protected IProgress _progress;

        [XmlIgnore]
        protected ILog _log;

        /// <summary>
        /// The pending record. SerializeCurrentRecord writes it, and a record still set after the
        /// row loop is serialized then so the last one is not dropped.
        /// </summary>
        [XmlIgnore]
        protected T _record;

        /// <summary>
        /// Number of columns Configure selected, counted before the custom columns are appended.
        /// Custom result column i maps to QuerySettings.Columns[i - this value].
        /// </summary>
        [NonSerialized]
        protected int _standardColumnCount;

        [NonSerialized]
        protected int _totalColumnCount;

        /// <summary>
        /// Index of the first custom column: the total column count minus the number of custom
        /// columns. Example: 5 configured plus 2 custom columns gives a total of 7, a start of 5,
        /// and indexes 5 and 6 map to QuerySettings.Columns[0] and [1].
        /// </summary>
        [NonSerialized]
        protected int _customColumnStartIndex;

        /// <summary>
        /// Map from object type to the table names registered for it during Configure; it is used
        /// once to map custom columns, then cleared and set to null.
        /// </summary>
        [NonSerialized]
        protected Dictionary<Type, List<string>> _customFieldTableObjectAssignment;

        /// <summary>
        /// Map from object type to the result-column indexes of the custom columns that belong to
        /// it, filled by AnalyseConnectObjectCustomFieldTableAssignment.
        /// </summary>
        [NonSerialized]
        protected Dictionary<Type, List<int>> _customFieldIndexObjectAssignment;

        /// <summary>
        /// Name of the element that will be used for each record in the XML
        /// </summary>
        [NonSerialized]
        protected string _elementName;

        /// <summary>
        /// Identifier column used in running inner queries
        /// </summary>
        protected string _identifierColumn;

        /// <summary>
        /// CleanseCharacters converted to bytes in RunTime.DefaultEncoding, the same encoding the
        /// serializer writes, so the byte-by-byte match in SerializeCurrentRecord compares like
        /// with like.
        /// </summary>
        [NonSerialized]
        private List<byte[]> _byteSignaturesToRemove;

        /// <summary>
        /// Starts each run at ExportSettings.OpLockValue, is raised by UpdateWorkingOpLock, and is
        /// saved back only when the run succeeds.
        /// </summary>
        [NonSerialized]
        private Int64 _workingOpLock = 0;

        /// <summary>
        /// Starts each run at ExportSettings.DateTimeCreated, is raised by
        /// UpdateWorkingDateTimeCreated, and is saved back only when the run succeeds.
        /// </summary>
        [NonSerialized]
        private DateTime _workingDateTimeCreated = DateTime.MinValue;

        /// <summary>
        /// Initializes a new instance of the BaseExportTask class.
        /// </summary>
        public BaseExportTask()
            : base()
        {
            // ExportSettings exists even after parameterless construction, which XmlSerializer
            // uses. Upgrade still checks for null because deserialized settings may set it to
            // null.
            this.ExportSettings = new ExportSettings();
        }

        /// <summary>
        /// A connection of its own, apart from the one DatabaseHelper opens. It is created and
        /// opened on first access and closed and disposed in RunInternal's finally block, so every
        /// run that uses it gets a new one.
        /// </summary>
        protected SqlConnection AlternateConnection
        {
            get
            {
                if (this._connection == null)
                {
                    // The connection string comes from the active company at the moment of first
                    // access.
                    this._connection = new SqlConnection(Sage200V10.Extensions.CompanyExtensions.ConnectionString(Company.MMSApp.ActiveCompany));
                    this._connection.Open();
                }

                return this._connection;
            }
        }

        /// <summary>
        /// Initializes an instance of the BaseExporTask class with initial elements to be added to the export and settings for serialization.
        /// </summary>
        /// <param name="elementName">Name of the element that will be used for each record in the XML</param>
        /// <param name="dataType">Description of the data being exported e.g. Customers</param>
        /// <param name="identifierColumn">Identifier column used in running inner queries</param>
        public BaseExportTask(string elementName, string dataType, string identifierColumn = null)
            : this()
        {
            this.Name = "Base Export Task";
            // The default file name includes the data type. For example, dataType "Customers"
            // gives sage_200_export_Customers.xml.
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_200_export_{dataType}.xml");
            this.ExportAll = false;
            this.QuerySettings = new QuerySettings();
            this.QueryTimeout = null;
            this._elementName = elementName;
            this._identifierColumn = identifierColumn;
            // An empty list means no cleanse bytes, so a record that fails to serialize is counted
            // as an error rather than retried.
            this.CleanseCharacters = new List<string>();
        }

        /// <inheritdoc/>
        public override void Upgrade(Version serializedVersion)
        {
            // Settings serialized before this version carry their export choice in ExportAll,
            // OpLock and LastRan; this step moves those values into ExportSettings.
            Version upgradeVersion = new Version(1, 5, 48);
            if (this.ShouldUpgrade(serializedVersion, upgradeVersion))
            {
                if (this.ExportSettings == null)
                {
                    this.ExportSettings = new ExportSettings();
                }

                // Legacy settings can only become All or Modified, because the flag has two
                // states.
                this.ExportSettings.ExportType = this.ExportAll ? ExportTypeEnum.All : ExportTypeEnum.Modified;
                this.ExportSettings.OpLock = this.OpLock;
                // The last run time becomes the creation watermark for a New export.
                this.ExportSettings.DateTimeCreated = this.LastRan;
                // The later step is then checked against the version these settings now stand at.
                serializedVersion = upgradeVersion;
            }

            upgradeVersion = new Version(1, 6, 26);
            if (this.ShouldUpgrade(serializedVersion, upgradeVersion))
            {
                // Each SubWhere gets its parent Where's field name, so every sub-clause tests the
                // same column as its parent.
                if (this.QuerySettings != null)
                {
                    foreach (Where where in this.QuerySettings.Where)
                    {
                        foreach (SubWhere subWhere in where.SubClauses)
                        {
                            subWhere.FieldName = where.FieldName;
                        }
                    }
                }
            }
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Returned as it is when the run fails or Connect returns false; on success it is
            // replaced by the output file reference.
            QuaberiaObject quaberiaObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            SqlDataReader dr = null;
            progress.Update(0);

            this._progress = progress;
            this._log = log;
            this._workingOpLock = this.ExportSettings.OpLockValue;
            this._workingDateTimeCreated = this.ExportSettings.DateTimeCreated;
            this._record = null;
            this._row = null;
            // A null CleanseCharacters list is treated as empty.
            this._byteSignaturesToRemove = new List<byte[]>();
            foreach (string cleanseCharacter in this.CleanseCharacters ?? new List<string>())
            {
                this._byteSignaturesToRemove.Add(RunTime.DefaultEncoding.GetBytes(cleanseCharacter));
            }

            try
            {
                // Both maps must exist before Configure, because Configure registers custom-field
                // tables into the first map.
                this._customFieldTableObjectAssignment = new Dictionary<Type, List<string>>();
                this._customFieldIndexObjectAssignment = new Dictionary<Type, List<int>>();

                // CheckCharacters is off on the file writer, so characters XML forbids are written
                // rather than rejected. SerializeCurrentRecord first tests each record on a
                // checking writer in memory.
                XmlWriterSettings xmlSettings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };

                // CloseOutput is set, so disposing the writer also closes this stream.
                using (Stream stream = this.OutputFile.OpenWrite("Output File"))
                using (this._xmlWriter = XmlWriter.Create(stream, xmlSettings))
                {
                    // Every record goes inside Company and then the element named by _elementName.
                    // Disposing the writer closes these open elements.
                    this._xmlWriter.WriteStartElement("Company");
                    this._xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    this._xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                    this._xmlWriter.WriteStartElement(this._elementName);

                    this._xmlSerializer = new XmlSerializer(typeof(T));

                    // When Connect fails the run is marked Fail and no query is built or run.
                    if (this.Connect())
                    {
                        DatabaseHelper.OpenConnection<SqlConnection>(Sage200V10.Extensions.CompanyExtensions.ConnectionString(Company.MMSApp.ActiveCompany));
                        // Invalid settings throw here; the outer catch logs the exception and
                        // marks the run Fail.
                        if (!this.ExportSettings.Valid())
                        {
                            throw new Exception("Your Export Settings are currently invalid");
                        }

                        // Configure must set _selectQuery and may set _modifiedWhere, _newWhere
                        // and custom-field table registrations before any of them are read below.
                        this.Configure();

                        if (this._selectQuery.Columns.Count == 0)
                        {
                            throw new Exception("There is an issue with the underlying query, no columns were selected");
                        }

                        // Taken before QuerySettings.Columns are appended, so it counts only the
                        // configured columns.
                        this._standardColumnCount = this._selectQuery.Columns.Count;

                        // One column is enough for counting. Ordering is removed because the query
                        // becomes a derived table under count(*), where SQL Server rejects ORDER
                        // BY without TOP.
                        this._countQuery = this._selectQuery.Clone();
                        this._countQuery.Columns.Clear();
                        this._countQuery.Columns.Add(this._selectQuery.Columns[0]);
                        this._countQuery.OrderBy.Clear();

                        var exportSettingWhere = this.GetExportSettingWhereClause().ToArray();
                        // The count query gets its own copies. If it shared these clause objects,
                        // the QuerySettings filters added to each clause's Where list below would
                        // be added twice to one shared object.
                        WhereClause[] clonedExportSettingsWhere = ObjectExtensions.Clone<WhereClause[]>(exportSettingWhere);

                        // Only logging differs by type; an All export logs nothing here.
                        switch (this.ExportSettings.ExportType)
                        {
                            case ExportTypeEnum.Modified:
                                log.Info($"Exporting modified {typeof(T).GetPluralFriendlyName()} where OpLock > {this.ExportSettings.OpLockQueryValue}");
                                break;
                            case ExportTypeEnum.New:
                                log.Info($"Exporting new {typeof(T).GetPluralFriendlyName()} created since {this.ExportSettings.DateTimeCreated}");
                                break;
                        }

                        this._selectQuery.WhereClause.AddRange(exportSettingWhere);
                        this._countQuery.WhereClause.AddRange(clonedExportSettingsWhere);

                        // An empty clause is added so that the loops below have a clause to attach
                        // the user's filters to when the export type adds none.
                        if (this._countQuery.WhereClause.Count == 0)
                        {
                            this._countQuery.WhereClause.Add(new WhereClause());
                        }

                        if (this._selectQuery.WhereClause.Count == 0)
                        {
                            this._selectQuery.WhereClause.Add(new WhereClause());
                        }

                        var joins = this.QuerySettings.Joins;
                        // Joins are cloned for the same reason as the where clauses: each query
                        // needs its own objects.
                        List<Join> clonedJoins = joins.Clone();

                        this._selectQuery.Joins.AddRange(joins);
                        this._countQuery.Joins.AddRange(clonedJoins);

                        var where = this.QuerySettings.Where;
                        List<Where> clonedWhere = this.QuerySettings.Where.Clone();

                        // The user's filters are added to every clause, so each clause carries
                        // them.
                        foreach (WhereClause whereClause in this._selectQuery.WhereClause)
                        {
                            whereClause.Where.AddRange(where);
                        }

                        foreach (WhereClause whereClause in this._countQuery.WhereClause)
                        {
                            whereClause.Where.AddRange(clonedWhere);
                        }

                        // Custom columns go only into the select query; the count query still
                        // counts with one column.
                        this._selectQuery.Columns.AddRange(this.QuerySettings.Columns);
                        // This copy is the query that actually runs. With an identifier column,
                        // its where clause is replaced by an id list built from a first pass.
                        SelectQuery innerQuery = this._selectQuery.Clone();

                        if (!string.IsNullOrWhiteSpace(this._identifierColumn))
                        {
                            DatabaseHelper.OpenConnection<SqlConnection>(Company.ConnectionString);
                            // The first pass selects only the identifier, sorted ascending so that
                            // consecutive numeric ids arrive together and can be merged into
                            // ranges.
                            SelectQuery idQueryForInner = innerQuery.Clone();
                            idQueryForInner.Columns.Clear();
                            idQueryForInner.Columns.Add(this._identifierColumn);

                            if (idQueryForInner.OrderBy.Where(t => t.FieldName.Equals(this._identifierColumn, StringComparison.CurrentCultureIgnoreCase)).Count() == 0)
                            {
                                idQueryForInner.OrderBy.Add(new OrderBy()
                                {
                                    FieldName = this._identifierColumn,
                                    SortOrder = SortingEnum.Ascending
                                });
                            }

                            string innerQueryString = idQueryForInner.GenerateQuery();

                            log.Debug("Running inner query to generate list of updated records based on criteria", LogLevelEnum.Task);

                            if ((this.QuerySettings.Columns.Count > 0) || (this.QuerySettings.Joins.Count > 0) || (this.QuerySettings.Where.Count > 0))
                            {
                                log.Debug($"Running inner query custom export: {innerQueryString}", LogLevelEnum.Task);
                            }

                            // Matches a qualified column such as [Orders].[OrderID] or
                            // Orders.OrderID; group 2 is the table and group 5 the column. An
                            // unqualified identifier leaves group 5 empty and the run fails.
                            Regex regexqualifiedColumn = new Regex(@"([\[]?)([a-zA-Z0-9_]+)([\]]?)\.([\[]?)([a-zA-Z0-9_]+)([\]]?)");
                            Match matchQualifiedColumn = regexqualifiedColumn.Match(this._identifierColumn);
                            string identifierColumnName = matchQualifiedColumn.Groups[5].Value;
                            if (string.IsNullOrWhiteSpace(identifierColumnName))
                            {
                                throw new Exception("An error occurred while retrieving the identifier column when running the inner query");
                            }

                            List<string> uniqueIdList = new List<string>();

                            // the inner query does not need to be ordered for the main query
                            idQueryForInner.OrderBy.Clear();
                            string innerSelectQuery = idQueryForInner.GenerateQuery();
                            string innerCountQueryString = $"SELECT count(*) FROM ({innerSelectQuery}) t";

                            // Held as a float so that rowIndex / rowCount is a fraction between 0
                            // and 1 before scaling to a percentage.
                            float rowCount = DatabaseHelper.GetInt(innerCountQueryString);
                            dr = DatabaseHelper.ExecuteReader(innerQueryString, this.QueryTimeout, null) as SqlDataReader;
                            int rowIndex = 0;
                            string beginRange = null;
                            int? endRange = null;
                            List<KeyValuePair<string, int>> rangeIdList = new List<KeyValuePair<string, int>>();
                            // Consecutive numeric ids are merged into one range. Example: ids 1,
                            // 2, 3, 7, 9, 10 give the ranges 1–3 and 9–10 and the single id '7'.
                            // An id equal to the previous parsed value is skipped.
                            while (dr.Read())
                            {
                                string currentId = dr.GetString(identifierColumnName);
                                int currentIdInt = 0;
                                // A non-numeric id parses to 0; the original string is still kept
                                // as the start of the range.
                                int.TryParse(currentId, out currentIdInt);

                                if (!endRange.HasValue)
                                {
                                    beginRange = currentId;
                                    endRange = currentIdInt;
                                }
                                else
                                {
                                    if(endRange == currentIdInt)
                                    {
                                        // Ignore duplicates
                                        continue;
                                    }
                                    else if (endRange == (currentIdInt - 1))
                                    {
                                        endRange = currentIdInt;
                                    }
                                    else
                                    {
                                        // A gap ends the current run of ids; it is stored as a
                                        // single id or a range, and a new run starts at this id.
                                        AddIdsToFilter(ref rangeIdList, ref uniqueIdList, beginRange, endRange.Value);
                                        beginRange = currentId;
                                        endRange = currentIdInt;
                                    }
                                }
                                progress.Update(Convert.ToInt32(((rowIndex++ / rowCount) * 100f)));
                            }

                            // Stores the last open run, which no gap has closed.
                            if (endRange.HasValue)
                            {
                                AddIdsToFilter(ref rangeIdList, ref uniqueIdList, beginRange, endRange.Value);
                            }

                            // The first reader is closed before the main query starts reading.
                            dr.Close();
                            dr = null;

                            // Single ids come back already quoted, so joining them gives a list
                            // like '7','12'.
                            string idList = string.Join(",", uniqueIdList);
                            innerQuery.WhereClause.Clear();
                            WhereClause innerWhereClause = new WhereClause();
                            Where innerWhere = new Where();
                            innerWhere.Comparison = ComparisonEnum.In;
                            // The IDs are quoted already (AddIdsToFilter), so the list goes in as it is.
                            innerWhere.LiteralValue = true;
                            innerWhere.FieldName = this._identifierColumn;
                            // With no single ids the list becomes 0, so the IN list is never
                            // empty, which SQL rejects.
                            innerWhere.Value = !string.IsNullOrEmpty(idList) ? idList : "0";
                            // Each range is OR'd onto the IN test as a BETWEEN. For example, range
                            // 1–3 gives start value "1" and end value "3".
                            for (int i = 0; i < rangeIdList.Count; i++)
                            {
                                innerWhere.SubClauses.Add(new SubWhere()
                                {
                                    Comparison = ComparisonEnum.Between,
                                    FieldName = this._identifierColumn,
                                    LogicOperator = LogicOperatorEnum.Or,
                                    LiteralValue = false,
                                    Value = rangeIdList[i].Key,
                                    ValueTo = rangeIdList[i].Value.ToString()
                                });
                            }
                            // The id lists are released once they have been copied into the where
                            // clause.
                            rangeIdList.Clear();
                            rangeIdList = null;
                            uniqueIdList.Clear();
                            uniqueIdList = null;

                            innerWhereClause.Where.Add(innerWhere);
                            innerQuery.WhereClause.Add(innerWhereClause);

                            // This check compares field names exactly, unlike the case-insensitive
                            // check on the identifier query above.
                            bool hasIdentifierOrder = false;

                            foreach (OrderBy order in innerQuery.OrderBy)
                            {
                                if (order.FieldName == this._identifierColumn)
                                {
                                    hasIdentifierOrder = true;
                                    break;
                                }
                            }

                            if (!hasIdentifierOrder)
                            {
                                // The identifier is placed first in the ordering so that records
                                // come out grouped by id.
                                innerQuery.OrderBy.Insert(0, new OrderBy()
                                {
                                    FieldName = this._identifierColumn,
                                    SortOrder = SortingEnum.Ascending
                                });
                            }
                        }

                        // The count comes from the count query, not from the id-filtered query
                        // that is read.
                        string countQueryString = this._countQuery.GenerateQuery();
                        string selectQueryString = innerQuery.GenerateQuery();

                        countQueryString = $"SELECT count(*) FROM ({countQueryString}) t";

                        if ((this.QuerySettings.Columns.Count > 0) || (this.QuerySettings.Joins.Count > 0) || (this.QuerySettings.Where.Count > 0))
                        {
                            log.Debug($"Running custom export: {selectQueryString}", LogLevelEnum.Task);
                        }

                        // InCount is recalculated from processed records once the run ends.
                        this.InCount = DatabaseHelper.GetInt(countQueryString);

                        float rows = this.InCount;
                        // With no rows, no reader is opened and the run still succeeds, producing
                        // an empty wrapper.
                        if (rows > 0)
                        {
                            int rowIndex = 0;
                            // Read uncommitted lets the export read rows without waiting for locks
                            // held by other transactions, so it may read uncommitted data.
                            DatabaseHelper.ExecuteNonQuery("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;");
                            dr = DatabaseHelper.ExecuteReader(selectQueryString, this.QueryTimeout, null) as SqlDataReader;
                            // Schema rows follow result column order, so row i describes column i;
                            // custom-field mapping relies on that.
                            this._schemaTable = dr.GetSchemaTable();

                            this._customColumnStartIndex = this._selectQuery.Columns.Count - this.QuerySettings.Columns.Count;
                            this._totalColumnCount = this._selectQuery.Columns.Count;

                            // This must follow the schema read and the column counts, since it
                            // reads all three.
                            this.AnalyseConnectObjectCustomFieldTableAssignment();

                            while (dr.Read())
                            {
                                // Cancellation is checked before each row; breaking out here leads
                                // to a Cancelled result below.
                                if (this._progress.Cancelled)
                                {
                                    break;
                                }

                                // A failing row is logged and counted in ErrorCount, and the loop
                                // moves on to the next row.
                                try
                                {
                                    this._row = dr;
                                    this.ProcessRow(dr);
                                }
                                catch (Exception ex)
                                {
                                    log.Warning($"Error exporting record: {ex.Message}");
                                    this.ErrorCount++;
                                }

                                progress.Update(Convert.ToInt32((rowIndex++ / rows) * 100f));
                            }

                            // A record still pending after the last row is written here so it is
                            // not lost.
                            if (this._record != null)
                            {
                                this.SerializeCurrentRecord();
                            }
                        }

                        this.LastResult = this._progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                        quaberiaObject = this.OutputFile.ToTaskReturnFile();
                    }
                    else
                    {
                        this.LastResult = ResultCode.Fail;
                    }

                    if (this._xmlWriter != null)
                    {
                        this._xmlWriter.Dispose();
                        this._xmlWriter = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the run as a Fail; it is logged and not rethrown.
                this.LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            finally
            {
                if (dr != null)
                {
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                    }

                    dr = null;
                }

                // The finally block runs on success, failure and cancellation alike, closing the
                // reader, DatabaseHelper's connection and the alternate connection.
                DatabaseHelper.CloseConnection();

                if (this._xmlSerializer != null)
                {
                    this._xmlSerializer = null;
                }

                if (this._connection != null)
                {
                    if (this._connection.State == ConnectionState.Open)
                    {
                        this._connection.Close();
                    }

                    this._connection.Dispose();
                    this._connection = null;
                }

                this._progress = null;
                this._log = null;
            }

            // Watermarks are saved only when LastResult reports success, so a run that does not
            // succeed leaves the stored values as they were.
            if (this.LastResult.Success())
            {
                this.ExportSettings.OpLock = this._workingOpLock;
                this.ExportSettings.DateTimeCreated = this._workingDateTimeCreated;
            }

            // InCount becomes the number of records handled. Example: 95 written and 2 failed
            // gives 97, whatever the count query returned.
            this.InCount = this.OutCount + this.ErrorCount;
            progress.Complete();

            return quaberiaObject;
        }

        /// <summary>
        /// Serializes _record to the output. A record that fails is cleansed and retried when
        /// CleanseCharacters is set; otherwise it is counted as an error and dropped.
        /// </summary>
        protected void SerializeCurrentRecord()
        {
            if (this._record == null)
            {
                return;
            }

            MemoryStream memoryStream = null;
            XmlWriter writerStream = null;

            try
            {
                // This first serialization uses a writer that checks characters and serves as a
                // test; its output is discarded, and only the write to _xmlWriter below reaches
                // the file.
                memoryStream = new MemoryStream();

                try
                {
                    writerStream = XmlWriter.Create(memoryStream, new XmlWriterSettings { CloseOutput = true, Indent = true, Encoding = RunTime.DefaultEncoding });
                    this._xmlSerializer.Serialize(writerStream, this._record);
                }
                catch (Exception ex)
                {
                    // Without cleanse bytes there is nothing to retry, so the exception goes to
                    // the outer catch and the record is counted as an error.
                    if (this._byteSignaturesToRemove.Count > 0)
                    {
                        if (writerStream != null)
                        {
                            writerStream.Close();
                            writerStream = null;
                        }

                        if (memoryStream != null)
                        {
                            memoryStream.Close();
                            memoryStream = null;
                        }

                        memoryStream = new MemoryStream();
                        // Character checking is off here so that the record can be written out
                        // even with the characters that failed, giving bytes to cleanse.
                        writerStream = XmlWriter.Create(memoryStream, new XmlWriterSettings { CloseOutput = true, Indent = true, Encoding = RunTime.DefaultEncoding, CheckCharacters = false });
                        this._xmlSerializer.Serialize(writerStream, this._record);

                        List<byte> value = new List<byte>(memoryStream.ToArray());
                        int arrayCount = value.Count;

                        if (writerStream != null)
                        {
                            writerStream.Close();
                            writerStream = null;
                        }

                        if (memoryStream != null)
                        {
                            memoryStream.Close();
                            memoryStream = null;
                        }

                        // Scans every byte position against every signature; a match is cut out
                        // and i is stepped back so that the same position is checked again against
                        // the shorter data.
                        for (int i = 0; i < arrayCount; i++)
                        {
                            foreach (byte[] byteSignaturesToRemove in this._byteSignaturesToRemove)
                            {
                                if (i < arrayCount - byteSignaturesToRemove.Length)
                                {
                                    bool match = true;
                                    for (int e = 0; e < byteSignaturesToRemove.Length; e++)
                                    {
                                        if (byteSignaturesToRemove[e] != value[i + e])
                                        {
                                            match = false;
                                            break;
                                        }
                                    }

                                    if (match)
                                    {
                                        value.RemoveRange(i, byteSignaturesToRemove.Length);
                                        arrayCount -= byteSignaturesToRemove.Length;
                                        i--;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }

                        memoryStream = new MemoryStream(value.ToArray());
                        // The cleansed bytes are read back into a new record, which replaces
                        // _record, so the cleaned values are also what gets written to the file.
                        this._record = (T)this._xmlSerializer.Deserialize(memoryStream);

                        value.Clear();
                        value = null;

                        if (writerStream != null)
                        {
                            writerStream.Close();
                            writerStream = null;
                        }

                        if (memoryStream != null)
                        {
                            memoryStream.Close();
                            memoryStream = null;
                        }

                        memoryStream = new MemoryStream();
                        // A second check with character checking on; if the cleansed record still
                        // fails, the outer catch counts it as an error.
                        writerStream = XmlWriter.Create(memoryStream, new XmlWriterSettings { CloseOutput = true, Indent = true, Encoding = RunTime.DefaultEncoding });
                        this._xmlSerializer.Serialize(writerStream, this._record);
                    }
                    else
                    {
                        throw ex;
                    }
                }

                // The record is written to the file and counted only after the checks above pass.
                this._xmlSerializer.Serialize(this._xmlWriter, this._record);
                this.OutCount++;
            }
            catch (Exception ex)
            {
                // The derived hook and the log see the error; the record is dropped so that it is
                // not written again after the row loop.
                this.ProcessSerializeError(ex);
                this.ErrorCount++;
                this._record = null;
            }
            finally
            {
                if (writerStream != null)
                {
                    writerStream.Close();
                    writerStream = null;
                }

                // The memory stream is disposed here even when the record was written.
                if (memoryStream != null)
                {
                    memoryStream.Close();
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Registers table names whose custom columns belong to the given object type. It must be
        /// called during Configure, because the map is created just before Configure and cleared
        /// once the columns are mapped.
        /// </summary>
        protected void RegisterConnectObjectCustomFieldTables<WeltaFenObject>(params string[] associatedTables) where WeltaFenObject : BaseObject
        {
            Type connectObjectType = typeof(WeltaFenObject);

            List<string> tableList = null;
            if (this._customFieldTableObjectAssignment.ContainsKey(connectObjectType))
            {
                tableList = this._customFieldTableObjectAssignment[connectObjectType];
            }
            else
            {
                tableList = new List<string>();
                this._customFieldTableObjectAssignment.Add(connectObjectType, tableList);
            }

            tableList.AddRange(associatedTables);
        }

        /// <summary>
        /// Builds custom fields for the object's exact runtime type from the current row. It
        /// returns null when no columns were assigned to that type, so callers must allow for null.
        /// A DBNull value becomes an empty string through ToString.
        /// </summary>
        protected CustomFieldCollection GetCustomFieldCollectionForConnectObject(BaseObject connectObject)
        {
            CustomFieldCollection baseCollection = null;
            Type connectObjectType = connectObject.GetType();
            if (this._customFieldIndexObjectAssignment.ContainsKey(connectObjectType))
            {
                baseCollection = new CustomFieldCollection();
                int[] assignedIndices = this._customFieldIndexObjectAssignment[connectObjectType].ToArray();
                this._log.Debug($"{assignedIndices.Length} custom columns for type {connectObjectType.FullName}", LogLevelEnum.Task);
                foreach (int i in assignedIndices)
                {
                    // The field name comes from the result schema, so a column alias appears as
                    // the custom field name.
                    string fieldName = this._schemaTable.Rows[i]["ColumnName"].ToString();
                    baseCollection.Add(new CustomField()
                    {
                        Name = fieldName,
                        Value = this._row[i].ToString()
                    });
                    this._log.Debug($"{fieldName} has value {this._row[i].ToString()}", LogLevelEnum.Task);
                }
            }

            return baseCollection;
        }
        /// <summary>
        /// Maps each custom result column to a registered object type. It looks up the column's
        /// source table from the schema, or from the qualified column text, and then matches that
        /// table to a registered table or to a join between them.
        /// </summary>
        private void AnalyseConnectObjectCustomFieldTableAssignment()
        {
            for (int i = this._customColumnStartIndex; i < this._totalColumnCount; i++)
            {
                // The offset maps the result index back to the user's column text. For example,
                // with 5 configured columns, index 6 reads QuerySettings.Columns[1].
                string selectedColumn = this.QuerySettings.Columns[i - this._standardColumnCount];
                try
                {
                    // BaseTableName can be empty, for example for a computed expression; the regex
                    // fallback then reads the table from text like [Table].[Column].
                    string tableName = this._schemaTable.Rows[i]["BaseTableName"].ToString();

                    if (string.IsNullOrWhiteSpace(tableName))
                    {
                        // Fallback attempt to pull type out of qualified string
                        Regex regexqualifiedColumn = new Regex(@"([\[]?)([a-zA-Z0-9_]+)([\]]?)\.([\[]?)([a-zA-Z0-9_]+)([\]]?)");
                        if (regexqualifiedColumn.IsMatch(selectedColumn))
                        {
                            Match matchQualifiedColumn = regexqualifiedColumn.Match(selectedColumn);
                            // Seven groups are the whole match plus the six bracket and name
                            // groups; group 2 is the table part.
                            if (matchQualifiedColumn.Groups.Count == 7)
                            {
                                tableName = matchQualifiedColumn.Groups[2].Value;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(tableName))
                    {
                        Type connectObjectType = null;

                        foreach (var pair in this._customFieldTableObjectAssignment)
                        {
                            Type objectType = pair.Key;
                            List<string> tables = pair.Value;

                            // Duplicate table names are removed, ignoring case, before the lists
                            // are searched.
                            tables.RemoveDuplicates((x, y) => x.Equals(y, StringComparison.CurrentCultureIgnoreCase) ? 0 : 1);
                            foreach (string table in tables)
                            {
                                if (table.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    connectObjectType = objectType;
                                    break;
                                }
                            }

                            if (connectObjectType != null)
                            {
                                break;
                            }
                        }

                        // A table that no type registered can still be mapped when a join links
                        // it, by table name or alias in either direction, to a registered table.
                        if (connectObjectType == null)
                        {
                            // Fallback to search the joins to establish which object has a link to the current table
                            foreach (var pair in this._customFieldTableObjectAssignment)
                            {
                                Type objectType = pair.Key;
                                List<string> tables = pair.Value;

                                tables.RemoveDuplicates((x, y) => x.Equals(y, StringComparison.CurrentCultureIgnoreCase) ? 0 : 1);
                                foreach (string table in tables)
                                {
                                    foreach (Join join in this._selectQuery.Joins)
                                    {
                                        string fromTable = join.FromTable.Replace("[", "").Replace("]", "");
                                        string toTable = join.ToTable.Replace("[", "").Replace("]", "");
                                        string toTableAlias = join.ToTableAlias != null ? join.ToTableAlias.Replace("[", "").Replace("]", "") : string.Empty;
                                        if (((fromTable.Equals(table, StringComparison.CurrentCultureIgnoreCase) && (toTable.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))) ||
                                            ((toTable.Equals(table, StringComparison.CurrentCultureIgnoreCase) && fromTable.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))) ||
                                            ((fromTable.Equals(table, StringComparison.CurrentCultureIgnoreCase) && (toTableAlias.Equals(tableName, StringComparison.CurrentCultureIgnoreCase)))) ||
                                            toTableAlias.Equals(table, StringComparison.CurrentCultureIgnoreCase) && fromTable.Equals(tableName, StringComparison.CurrentCultureIgnoreCase)))
                                        {
                                            connectObjectType = objectType;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (connectObjectType != null)
                        {
                            this.AddConnectObjectCustomFieldIndexAssignment(connectObjectType, i);
                        }
                    }
                    else
                    {
                        // A column whose table cannot be found is left out of every type's index
                        // list, so it never appears as a custom field.
                        this._log.Warning($"Failed to identify the source table for custom column '{this.QuerySettings.Columns[i - this._standardColumnCount]}', " +
                            $"this field will not be present in the export. Ensure the table name is provided in the column definition e.g. " +
                            $"[TableName].[ColumnName]");
                    }
                }
                catch (Exception ex)
                {
                    // An error on one column is logged and only that column is skipped; the
                    // remaining columns are still mapped.
                    this._log.Error(new Exception($"An error occurred while attempting to preparse the custom field '{selectedColumn}', this field will not be present in the export, could not identify Quaberia object to export to", ex));
                    continue;
                }
            }

            // After mapping, the table map is no longer needed; RunInternal creates a new one at
            // the start of the next run.
            this._customFieldTableObjectAssignment.Clear();
            this._customFieldTableObjectAssignment = null;

            foreach (var pair in this._customFieldIndexObjectAssignment)
            {
                pair.Value.RemoveDuplicates((x, y) => x.CompareTo(y));
            }
        }

        /// <summary>
        /// Adds the index to the type's list once, creating the list the first time the type is
        /// seen.
        /// </summary>
        private void AddConnectObjectCustomFieldIndexAssignment(Type connectObjectType, int customFieldIndex)
        {
            List<int> indexList = null;
            if (this._customFieldIndexObjectAssignment.ContainsKey(connectObjectType))
            {
                indexList = this._customFieldIndexObjectAssignment[connectObjectType];
            }
            else
            {
                indexList = new List<int>();
                this._customFieldIndexObjectAssignment.Add(connectObjectType, indexList);
            }

            if (!indexList.Contains(customFieldIndex))
            {
                indexList.Add(customFieldIndex);
            }

            this._log.Debug($"Added custom field index {customFieldIndex} for connect object type {connectObjectType.FullName}", LogLevelEnum.Task);
        }

        /// <summary>
        /// Formats the OpLock as 0x followed by 16 uppercase hex digits. Example: 255 gives
        /// 0x00000000000000FF.
        /// </summary>
        protected string GetHexOplockValue()
        {
            string hexValue = "0x" + this.ExportSettings.OpLockValue.ToString("X16");

            return hexValue;
        }

        /// <summary>
        /// A run whose start text equals its end number is a single id and is stored quoted.
        /// Example: ("7", 7) gives '7', and ("1", 3) gives a range from 1 to 3.
        /// </summary>
        private void AddIdsToFilter(ref List<KeyValuePair<string, int>> rangeValues, ref List<string> uniqueValues, string startRangeId, int endRangeId)
        {
            if (startRangeId == endRangeId.ToString())
            {
                uniqueValues.Add($"'{startRangeId}'");
            }
            else
            {
                rangeValues.Add(new KeyValuePair<string, int>(startRangeId, endRangeId));
            }
        }

        /// <summary>
        /// Must set _selectQuery with at least one column, and may set _modifiedWhere or _newWhere
        /// and register custom-field tables.
        /// </summary>
        protected abstract void Configure();

        /// <summary>
        /// Called once for each row read, with _row already set to the same reader. An exception
        /// thrown here only skips that row.
        /// </summary>
        protected abstract void ProcessRow(SqlDataReader row);

        /// <summary>
        /// Called for each record that fails to serialize, before the error is logged and counted.
        /// </summary>
        protected abstract void CustomProcessSerializeError(Exception exception);

        private void ProcessSerializeError(Exception exception)
        {
            this.CustomProcessSerializeError(exception);

            if (this._log != null)
            {
                string message = exception.Message;

                // The inner exception's message is appended, since it often carries the
                // serializer's detail.
                if (exception.InnerException != null)
                {
                    message += $" : {exception.InnerException.Message}";
                }

                this._log.Error(message);
            }
        }

        /// <summary>
        /// Never returns null: All, an unknown type or an unset filter all give an empty list,
        /// which adds no clauses to the queries.
        /// </summary>
        protected List<WhereClause> GetExportSettingWhereClause()
        {
            List<WhereClause> whereClauses = null;
            switch (this.ExportSettings.ExportType)
            {
                case ExportTypeEnum.All:
                    whereClauses = null;
                    break;
                case ExportTypeEnum.Modified:
                    whereClauses = this._modifiedWhere;
                    break;
                case ExportTypeEnum.New:
                    whereClauses = this._newWhere;
                    break;
                default:
                    break;
            }

            return whereClauses ?? new List<WhereClause>();
        }

        /// <summary>
        /// Keeps the highest OpLock seen during the run; smaller or equal values leave it
        /// unchanged.
        /// </summary>
        protected void UpdateWorkingOpLock(Int64 oplock)
        {
            if (oplock > this._workingOpLock)
            {
                this._workingOpLock = oplock;
            }
        }

        /// <summary>
        /// Creation times earlier than the current watermark leave it unchanged.
        /// </summary>
        protected void UpdateWorkingDateTimeCreated(DateTime dateTimeCreated)
        {
            if (dateTimeCreated >= this._workingDateTimeCreated)
            {
                // One second is added so the next "new" export, which takes records created at or
                // after this value, does not pick up the same latest record again; a record created
                // at exactly the stored value moves it on too.
                this._workingDateTimeCreated = dateTimeCreated.AddSeconds(1);
            }
        }
    }
}
