/*
 * Exports rows from the company database, read over ODBC, into an XML file, writing one serialized
 * record of type T at a time under a Company root and a per-task element. RunInternal connects and
 * lets the subclass build _selectQuery in Configure. It then merges in the user's joins,
 * conditions and extra columns and flattens the joins into where conditions on a clone of that
 * query. When an identifier column is set, a first query selects identifiers and date fields,
 * filters the dates in code, and rewrites the main query's filter to an IN list plus BETWEEN
 * ranges. The main query then feeds each row to ProcessRow, with _row, _record and the
 * schema-derived custom field assignments as shared state, and SerializeRecord writes finished
 * records and updates the export tracking store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage50.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Sage.Sage50;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Generic over the record type T, which needs new() so IsRecordNew can pass a blank instance
    /// to the tracking lookup. The fields below are excluded from saving with XmlIgnore or
    /// NonSerialized because they hold per-run state.
    /// </summary>
    [Serializable]
    public abstract class BaseExportTask<T> : Sage50Base where T : BaseObject, new()
    {
        /// <summary>
        /// Current reader row, set before GetUniqueId and ProcessRow for each row so that
        /// GetCustomFieldCollectionForConnectObject can read custom column values from it.
        /// </summary>
        [XmlIgnore]
        protected OdbcDataReader _row;

        /// <summary>
        /// Progress sink and log kept for the duration of RunInternal so helpers such as the custom
        /// field analysis can use them; both are cleared in the finally block.
        /// </summary>
        [XmlIgnore]
        protected IProgress _progress;
        [XmlIgnore]
        protected ILog _log;
        /// <summary>
        /// Writer for the output file, open only inside RunInternal's using block; SerializeRecord
        /// writes into it, so it must not be called outside a run.
        /// </summary>
        [XmlIgnore]
        protected XmlWriter _xmlWriter;
        /// <summary>
        /// Serializer for T, created once per run after the wrapper elements are started and set to
        /// null in the finally block.
        /// </summary>
        [XmlIgnore]
        protected XmlSerializer _xmlSerializer;

        /// <summary>
        /// Query built by the subclass; RunInternal reads its columns right after Configure, so it
        /// must be non-null by then. It keeps its joins after the clone is flattened, and the
        /// custom field analysis searches those joins.
        /// </summary>
        [XmlIgnore]
        protected SelectQuery _selectQuery;
        /// <summary>
        /// Where clauses applied for New and Modified exports through GetExportSettingWhereClause;
        /// null means no extra filtering.
        /// </summary>
        [XmlIgnore]
        protected List<WhereClause> _modifiedWhere;

        /// <summary>
        /// Record currently being assembled, possibly from several rows that share a unique id;
        /// SerializeRecord writes it and resets it to null.
        /// </summary>
        [XmlIgnore]
        protected T _record;
        /// <summary>
        /// Set when any row of the current record throws, so SerializeRecord drops that record
        /// instead of writing a partial one.
        /// </summary>
        private bool _recordFailed;

        /// <summary>
        /// Schema of the main query's reader; schema row i describes result column i and supplies
        /// ColumnName and BaseTableName for the custom columns.
        /// </summary>
        [NonSerialized]
        protected DataTable _schemaTable;
        /// <summary>
        /// Number of columns the subclass selected before the user-defined columns were appended.
        /// </summary>
        [NonSerialized]
        protected int _standardColumnCount;
        /// <summary>
        /// Column count of _selectQuery after the custom columns were appended, so it includes
        /// them.
        /// </summary>
        [NonSerialized]
        protected int _totalColumnCount;
        /// <summary>
        /// Index of the first user-defined column in the result row: the total column count minus
        /// the number of custom columns, e.g. 12 selected with 3 custom gives 9.
        /// </summary>
        [NonSerialized]
        protected int _customColumnStartIndex;

        /// <summary>
        /// The name of the element in the export file
        /// </summary>
        [NonSerialized]
        protected string _elementName;
        /// <summary>
        /// The unique identifier column
        /// </summary>
        [NonSerialized]
        protected string _identifierColumn;

        /// <summary>
        /// Per record type, the table names the subclass registered whose custom columns belong to
        /// that type.
        /// </summary>
        [NonSerialized]
        protected Dictionary<Type, List<string>> _customFieldTableObjectAssignment;
        /// <summary>
        /// Per record type, the result-row indexes of the custom columns resolved to it; rebuilt on
        /// each run by the analysis.
        /// </summary>
        [NonSerialized]
        protected Dictionary<Type, List<int>> _customFieldIndexObjectAssignment;

        /// <summary>
        /// Subclass hook run after connecting and before any query is assembled; it must leave
        /// _selectQuery with at least one column, or RunInternal throws.
        /// </summary>
        protected abstract void Configure();
        /// <summary>
        /// The function that will run for each row of data.
        /// </summary>
        /// <param name="row">The underlying row of data.</param>
        protected abstract void ProcessRow(OdbcDataReader row);
        /// <summary>
        /// Returns the key of the record a row belongs to; in New exports, rows whose key equals
        /// the pending record's id are kept, and error messages report this key.
        /// </summary>
        protected abstract string GetUniqueId(OdbcDataReader row);

        /// <summary>
        /// Target of the export; RunInternal opens it for writing and returns it as the task output
        /// when no exception escaped.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file the exported data will be written to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// User-supplied joins, where conditions and extra columns that are merged into the
        /// subclass query; the extra columns become custom fields.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Query Settings")]
        [Description("Settings to allow exporting additional information and filtering of the data.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public QuerySettings QuerySettings { get; set; }

        /// <summary>
        /// Passed as the command timeout to both the identifier query and the main query.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Query Timeout")]
        [Description("Length of time (in seconds) to allow the underlying query to run.")]
        public int? QueryTimeout { get; set; }

        /// <summary>
        /// Legacy flag, read in this class only by Upgrade to choose the export type for older
        /// saved settings.
        /// </summary>
        [Browsable(false)]
        public bool ExportAll { get; set; }

        [Browsable(false)]
        public string Query { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor first so ExportSettings exists, then sets
        /// defaults; with dataType "customers" the default output is the static name
        /// sage_50_export_customers.xml. A null identifierColumn turns off the identifier prefilter
        /// in RunInternal.
        /// </summary>
        public BaseExportTask(string elementName, string dataType, string identifierColumn = null)
            : this()
        {
            Name = "Base Export Task";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Format("sage_50_export_{0}.xml", dataType));
            ExportAll = false;
            QuerySettings = new QuerySettings();

            _elementName = elementName;
            _identifierColumn = identifierColumn;

            // Both maps start empty; registrations accumulate across calls, while the index map is
            // cleared at the start of every analysis.
            _customFieldTableObjectAssignment = new Dictionary<Type, List<string>>();
            _customFieldIndexObjectAssignment = new Dictionary<Type, List<int>>();
        }

        /// <summary>
        /// The attribute lets the AccessViolationException catch below receive corrupted-state
        /// exceptions, which the .NET Framework otherwise does not deliver to managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Result returned when the run fails before the output file is handed back.
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            progress.Update(0);
            _progress = progress;
            _log = log;

            try
            {
                // Indented output in the runtime's default encoding. The stream closes with the
                // writer, and characters invalid in XML are not rejected, so raw field text does
                // not stop the export partway through.
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.Encoding = RunTime.DefaultEncoding;
                xmlWriterSettings.CloseOutput = true;
                xmlWriterSettings.CheckCharacters = false;

                // Disposing the writer closes any elements still open, so the Company and per-task
                // elements are completed even though no end tags are written explicitly.
                using (Stream output_stream = OutputFile.OpenWrite("Output File", false, null, true))
                using (_xmlWriter = XmlWriter.Create(output_stream, xmlWriterSettings))
                {
                    _xmlWriter.WriteStartElement("Company");
                    _xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    _xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

                    _xmlWriter.WriteStartElement(_elementName);
                    _xmlSerializer = new XmlSerializer(typeof(T));

                    // If the connection fails, the file still receives the empty wrapper elements
                    // and is returned, while the run is marked as failed.
                    if (Connect())
                    {
                        Configure();

                        // Take a copy of the where clause that relates to the selected export type
                        var mod_where = GetExportSettingWhereClause().ToArray();

                        // We have to handle date comparisons differently as the odbc driver doesnt support transferring a DateTime to another query.
                        // Instead we'll provide a list of where clauses that will map the inner query filter condition to the outer query

                        // Dictionary key is the field name, value tuple is a tuple that stores the new field name for the inner query and the query comparison date value
                        Dictionary<string, Tuple<string, DateTime, ComparisonEnum>> date_comparison_columns = new Dictionary<string, Tuple<string, DateTime, ComparisonEnum>>();
                        // Counter that gives each date condition a distinct alias: the first
                        // becomes WHERE_COL_0, the second WHERE_COL_1.
                        int date_col_idx = 0;

                        // Prepare the DateTime comparisons
                        foreach (var clause in mod_where)
                        {
                            // Both top-level conditions and their sub-conditions are scanned; a
                            // field name seen twice makes the dictionary Add throw, which ends the
                            // run through the outer catch.
                            foreach (var where in clause.Where)
                            {
                                if (where.Value.Value is DateTime)
                                {
                                    date_comparison_columns.Add(where.FieldName, new Tuple<string, DateTime, ComparisonEnum>(string.Format("WHERE_COL_{0}", date_col_idx++), (DateTime)where.Value.Value, where.Comparison));
                                }

                                foreach (var where_subs in where.SubClauses)
                                {
                                    if (where_subs.Value.Value is DateTime)
                                    {
                                        date_comparison_columns.Add(where_subs.FieldName, new Tuple<string, DateTime, ComparisonEnum>(string.Format("WHERE_COL_{0}", date_col_idx++), (DateTime)where_subs.Value.Value, where_subs.Comparison));
                                    }
                                }
                            }
                        }

                        if (_selectQuery.Columns.Count == 0)
                        {
                            throw new Exception("There is an issue with the underlying query, no columns were selected");
                        }
                        // Captured before the custom columns are appended a few steps below, so it
                        // counts only the subclass's columns.
                        _standardColumnCount = _selectQuery.Columns.Count;

                        // Add where clauses                        
                        _selectQuery.WhereClause.AddRange(mod_where);
                        
                        // Change all logical operators to and
                        foreach (var clause in _selectQuery.WhereClause)
                        {
                            // Forces And between clause groups so that the export-type filter and
                            // the subclass's own clauses must all hold.
                            clause.LogicOperator = LogicOperatorEnum.And;
                        }

                        // If there are no clauses then add a default one
                        if (_selectQuery.WhereClause.Count == 0)
                        {
                            // An empty clause gives the user conditions added below a place to go
                            // when neither the subclass nor the export settings supplied a clause.
                            _selectQuery.WhereClause.Add(new WhereClause());
                        }


                        // Add joins
                        List<Join> joins = QuerySettings.Joins;
                        // User joins go on the original query, which keeps them for the custom
                        // field analysis; the clone made below flattens them.
                        _selectQuery.Joins.AddRange(joins);

                        // Add where clauses
                        List<Where> wheres = QuerySettings.Where;

                        foreach (var clause in _selectQuery.WhereClause)
                        {
                            // Each clause group receives the full set of user conditions.
                            clause.Where.AddRange(wheres);
                        }

                        // Add custom columns
                        _selectQuery.Columns.AddRange(QuerySettings.Columns);

                        // The clone is the query that actually runs. Rewriting its joins and where
                        // clauses leaves _selectQuery's columns and joins intact for the index and
                        // join lookups later.
                        var inner_select_query = _selectQuery.Clone();

                        // If this query contains joins - merge any joins into the where clause
                        var join_where = new WhereClause();
                        // Each join becomes extra FROM tables plus an equality condition. For a
                        // left join from ORDERS.CUST_ID to CUSTOMERS aliased C, the tables gain
                        // CUSTOMERS C and the literal condition ORDERS.CUST_ID = C.ID(+) is added.
                        // Right joins put (+) on the from side, and outer joins put it on both
                        // sides.
                        foreach (var join in inner_select_query.Joins)
                        {
                            if (!inner_select_query.Tables.Contains(join.FromTable))
                            {
                                inner_select_query.Tables.Add(join.FromTable);
                            }

                            string join_table = null;
                            // When an alias is present, it is part of the table entry and also
                            // replaces the table name on the condition's right-hand side.
                            if (string.IsNullOrEmpty(join.ToTableAlias))
                            {
                                join_table = join.ToTable;
                            }
                            else
                            {
                                join_table = string.Format("{0} {1}", join.ToTable, join.ToTableAlias);
                            }

                            if (!inner_select_query.Tables.Contains(join_table))
                            {
                                inner_select_query.Tables.Add(join_table);
                            }

                            join_where.Where.Add(new Where() {
                                FieldName = string.Format("{0}.{1}{2}", join.FromTable, join.FromColumn, (join.JoinType == JoinTypeEnum.RightJoin || join.JoinType == JoinTypeEnum.OuterJoin ? "(+)" : string.Empty)),
                                Comparison = ComparisonEnum.Equals,
                                Value = string.Format("{0}.{1}{2}", (!string.IsNullOrEmpty(join.ToTableAlias) ? join.ToTableAlias : join.ToTable), join.ToColumn, (join.JoinType == JoinTypeEnum.LeftJoin || join.JoinType == JoinTypeEnum.OuterJoin ? "(+)" : string.Empty)),
                                LiteralValue = true
                            });
                        }

                        if (join_where.Where.Count > 0)
                        {
                            foreach (var clause in inner_select_query.WhereClause)
                            {
                                if (clause.Where.Count > 0)
                                {
                                    // The last existing condition is set to And so that the
                                    // appended join conditions are combined with And.
                                    clause.Where.Last().LogicOperator = LogicOperatorEnum.And;
                                }

                                clause.Where.AddRange(join_where.Where);
                            }
                        }

                        // Remove joins (merged into the where clause above)
                        inner_select_query.Joins.Clear();

                        // Without an identifier column, the clone runs as it is, with the
                        // export-type clauses, including any date conditions, still in its where
                        // clause.
                        if (!string.IsNullOrWhiteSpace(_identifierColumn))
                        {
                            // Open a separate database connection which will be used to gather the list of required upper boundry identifiers
                            DatabaseHelper.OpenConnection<OdbcConnection>(Company.ConnectionString);

                            // Prepare the inner query
                            SelectQuery inner_query = inner_select_query.Clone();
                            // The identifier query selects only the identifier plus each date
                            // field under its alias, e.g. the first date field is selected AS
                            // WHERE_COL_0, so the dates can be compared in code below.
                            inner_query.Columns.Clear();
                            inner_query.Columns.Add(_identifierColumn);

                            // Add DateTime where condition columns
                            foreach (var kvp in date_comparison_columns)
                            {
                                inner_query.Columns.Add(kvp.Key + " AS " + kvp.Value.Item1);
                            }

                            // Order by
                            inner_query.OrderBy.Add(new OrderBy()
                            {
                                FieldName = _identifierColumn,
                                SortOrder = SortingEnum.Ascending
                            });

                            // Sorting by the identifier is what makes the range building below
                            // work, because the adjacency and duplicate checks only compare each
                            // identifier with the previous one.
                            string inner_query_gen = inner_query.GenerateQuery();
                            log.Debug("Running inner query to generate list of updated records based on criteria", LogLevelEnum.Task);
                            // The generated SQL is logged only when the user has customised the
                            // query.
                            if (QuerySettings.Columns.Count > 0 || QuerySettings.Joins.Count > 0 || QuerySettings.Where.Count > 0)
                            {
                                log.Debug(string.Format("Running inner query custom export: {0}", inner_query_gen), LogLevelEnum.Task);
                            }

                            // Identify the output column for the inner query
                            Regex regex = new Regex(@"([\[]?)([a-zA-Z0-9_]+)([\]]?)\.([\[]?)([a-zA-Z0-9_]+)([\]]?)");
                            // Group 5 of the table.column pattern is the bare column name used to
                            // read from the reader: [ORDERS].[ID] gives ID. An unqualified
                            // identifier does not match, yields an empty name and aborts the run.
                            string identifier_column_nm = regex.Match(_identifierColumn).Groups[5].Value;
                            if (string.IsNullOrWhiteSpace(identifier_column_nm))
                            {
                                throw new Exception("An error occurred while retrieving the identifier column when running the inner query");
                            }

                            // Single identifiers, already quoted, for the IN list.
                            List<string> inner_ids_in_query = new List<string>();

                            OdbcDataReader inner_row = (OdbcDataReader)DatabaseHelper.ExecuteReader(inner_query_gen, QueryTimeout, null);
                            int inner_pos = 0;
                            // A float, so the progress division below gives a fraction instead of
                            // integer zero.
                            float inner_total = inner_row.RecordsAffected;

                            // Current run of consecutive identifiers: the lower end is kept as
                            // text, the upper end as a parsed integer.
                            string range_lower_id = null;
                            int? range_upper_id = null;

                            // Closed runs as (lower text, upper integer) pairs, later turned into
                            // BETWEEN sub-conditions.
                            List<KeyValuePair<string, int>> range_values = new List<KeyValuePair<string, int>>();

                            while (inner_row.Read())
                            {
                                // All-records exports take every row; New and Modified exports
                                // start out of scope and need a date condition to pass.
                                bool record_in_scope = (ExportSettings.ExportType == ExportTypeEnum.New || ExportSettings.ExportType == ExportTypeEnum.Modified ? false : true);

                                // First validate that this record actually requires export, or should be skipped - this is required as the ODBC driver doesn't allow us to define date where clauses
                                // for the outer query, so instead we have run an inner query with the required where clauses on those columns, the where clauses can then be addressed on the outer query
                                if (!record_in_scope)
                                {
                                    // Date conditions are OR-ed: the first one satisfied puts the
                                    // row in scope. A null date compares false under every
                                    // operator, and comparison kinds not listed leave the row out.
                                    foreach (var kvp in date_comparison_columns)
                                    {
                                        DateTime? date_value = inner_row.GetNullableDateTime(kvp.Value.Item1);

                                        switch (kvp.Value.Item3)
                                        {
                                            case ComparisonEnum.GreaterThan:
                                            case ComparisonEnum.GreaterOrEquals:
                                                // With GreaterOrEquals, a row dated exactly at the
                                                // threshold passes through the equality term, while
                                                // GreaterThan rejects it.
                                                record_in_scope = (date_value > kvp.Value.Item2 || (kvp.Value.Item3 == ComparisonEnum.GreaterOrEquals && date_value == kvp.Value.Item2));
                                                break;

                                            case ComparisonEnum.LessThan:
                                            case ComparisonEnum.LessOrEquals:
                                                record_in_scope = (date_value < kvp.Value.Item2 || (kvp.Value.Item3 == ComparisonEnum.LessOrEquals && date_value == kvp.Value.Item2));
                                                break;

                                            case ComparisonEnum.Equals:
                                                record_in_scope = date_value == kvp.Value.Item2;
                                                break;
                                        }

                                        if (record_in_scope)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (record_in_scope)
                                {
                                    // The text value is kept as a range start while the parsed
                                    // integer drives adjacency; a value that does not parse counts
                                    // as 0.
                                    string identifier_value = inner_row.GetString(identifier_column_nm);

                                    int int_rng_value;
                                    int.TryParse(identifier_value, out int_rng_value);

                                    // Ensure we check to make sure this is valid - the identifier should be an int column or should "TryParse"
                                    if (!range_upper_id.HasValue)
                                    {
                                        // First iteration
                                        range_lower_id = identifier_value;
                                        range_upper_id = int_rng_value;
                                    }
                                    else
                                    {
                                        // Trace for sorted ids 5,6,7,9,9,12: 5 opens a run and 6
                                        // and 7 extend it. 9 closes 5..7 as a range and opens a
                                        // new run, the second 9 is skipped, and 12 closes 9 as a
                                        // single value. After the loop, 12 is flushed as a single
                                        // value, giving IN ('9','12') plus BETWEEN 5 AND 7.
                                        if (range_upper_id == int_rng_value)
                                        {
                                            // Id's match - skip this duplicate
                                            continue;
                                        }
                                        else if (range_upper_id == int_rng_value - 1)
                                        {
                                            // This is an incremental number - this is OK;
                                            range_upper_id = int_rng_value;
                                        }
                                        else
                                        {
                                            // Out of incrementation
                                            AddIdsToFilter(ref range_values, ref inner_ids_in_query, range_lower_id, range_upper_id.Value);

                                            range_lower_id = identifier_value;
                                            range_upper_id = int_rng_value;
                                        }
                                    }
                                }


                                // A skipped duplicate jumps past this update, so progress advances
                                // only for rows that reach here.
                                progress.Update(Convert.ToInt32((inner_pos++ / inner_total) * 100));
                            }

                            // Check to ensure that there is a hanging range lower/upper
                            if (range_upper_id.HasValue)
                            {
                                // Flushes the last open run, which no later identifier closed.
                                AddIdsToFilter(ref range_values, ref inner_ids_in_query, range_lower_id, range_upper_id.Value);
                            }

                            inner_row.Close();
                            inner_row = null;

                            // Generate a comma seperated list of the ids and implode the list
                            string comma_seperated_ids = string.Join(",", inner_ids_in_query);
                            
                            // Change the where clause of the query
                            inner_select_query.WhereClause.Clear();
                            WhereClause itr_clause = new WhereClause();
                            Where itr_where = new Where();
                            itr_where.Comparison = ComparisonEnum.In;
                            itr_where.LiteralValue = true;
                            itr_where.FieldName = _identifierColumn;
                            // With no qualifying identifiers the IN list falls back to 0, so the
                            // main query is filtered to identifier 0 and is not left unfiltered.
                            itr_where.Value = !string.IsNullOrEmpty(comma_seperated_ids) ? comma_seperated_ids : "0";

                            // Each range is OR-ed with the IN condition as a BETWEEN
                            // sub-condition, so a row matches if its id is listed singly or falls
                            // inside any range.
                            for (int i = 0; i < range_values.Count; i ++)
                            {
                                itr_where.SubClauses.Add(new SubWhere()
                                {
                                    Comparison = ComparisonEnum.Between,
                                    FieldName = _identifierColumn,
                                    LogicOperator = LogicOperatorEnum.Or,
                                    LiteralValue = false,
                                    Value = range_values[i].Key,
                                    ValueTo = range_values[i].Value.ToString()
                                });
                            }

                            range_values.Clear();
                            range_values = null;

                            // Free up the memory
                            inner_ids_in_query.Clear();
                            inner_ids_in_query = null;

                            itr_clause.Where.Add(itr_where);

                            inner_select_query.WhereClause.Add(itr_clause);

                            // Re-apply the join conditions
                            foreach (var clause in inner_select_query.WhereClause)
                            {
                                // The where clause was replaced above, so the flattened join
                                // conditions must be added again; otherwise the FROM list would
                                // combine the tables with no join conditions.
                                clause.Where.AddRange(join_where.Where);
                            }

                            // Double check the presence of the identifier
                            bool contains_identifier = false;
                            // Puts the identifier first in the sort order when it is not already
                            // sorted on, which keeps rows with the same identifier next to each
                            // other in the main result.
                            foreach (var order_by in inner_select_query.OrderBy)
                            {
                                if (order_by.FieldName == _identifierColumn)
                                {
                                    contains_identifier = true;
                                    break;
                                }
                            }

                            if (!contains_identifier)
                            {
                                inner_select_query.OrderBy.Insert(0, new OrderBy() { FieldName = _identifierColumn, SortOrder = SortingEnum.Ascending });
                            }
                        }


                        // Open a new database connection for the main query
                        DatabaseHelper.OpenConnection<OdbcConnection>(Company.ConnectionString);

                        // Generated from the clone, so it carries the flattened joins and, when
                        // the identifier prefilter ran, the IN and BETWEEN filter in place of the
                        // date conditions.
                        string query_gen = inner_select_query.GenerateQuery();
                        progress.Update(0);

                        log.Debug("Exporting records matching provided criteria", LogLevelEnum.Task);
                        if (QuerySettings.Columns.Count > 0 || QuerySettings.Joins.Count > 0 || QuerySettings.Where.Count > 0)
                        {
                            log.Debug(string.Format("Running custom export: {0}", query_gen), LogLevelEnum.Task);
                        }

                        int pos = 0;
                        OdbcDataReader row = (OdbcDataReader)DatabaseHelper.ExecuteReader(query_gen, QueryTimeout, null);
                        float total = row.RecordsAffected;
                        
                        _schemaTable = row.GetSchemaTable();
                        // Both counts come from _selectQuery, which holds the subclass columns
                        // followed by the custom columns.
                        _customColumnStartIndex = _selectQuery.Columns.Count - QuerySettings.Columns.Count;
                        _totalColumnCount = _selectQuery.Columns.Count;

                        // Perform a preparse on the schemata to allocate custom fields to connect objects
                        AnalyseConnectObjectCustomFieldTableAssignment();

                        while (row.Read())
                        {
                            // Cancellation is checked before each row; after the break, the
                            // pending record is still passed to SerializeRecord below.
                            if (_progress.Cancelled)
                            {
                                base.LastResult = ResultCode.Cancelled;
                                break;
                            }

                            string unique_id = null;

                            try
                            {
                                _row = row;
                                // The unique id is read first so that a later failure on this row
                                // can be reported against it.
                                unique_id = GetUniqueId(row);

                                // Update the last DateTime for export if required
                                UpdateModifiedDate(GetModifiedDate(row));

                                // The watermark was advanced above for every row, including rows
                                // then skipped. For New exports, rows of the pending record are
                                // always kept, and other rows are skipped when the tracking store
                                // already knows their id.
                                if (ExportSettings.ExportType == ExportTypeEnum.New)
                                {
                                    // Check to see if this record has already been exported
                                    if (_record != null && _record.UniqueId == unique_id)
                                    {
                                        // Rows belonging to the current record are always processed
                                    }
                                    else if (!IsRecordNew(row))
                                    {
                                        // Skipped rows advance progress here because continue
                                        // bypasses the update at the end of the loop.
                                        progress.Update(Convert.ToInt32((pos++ / total) * 100));

                                        continue;
                                    }
                                }

                                ProcessRow(row);
                            }
                            catch (Exception ex)
                            {
                                // The error is logged with the unique id when it was read,
                                // otherwise with the 1-based row position, so the first row is
                                // reported as row number 1.
                                if (!string.IsNullOrEmpty(unique_id))
                                {
                                    log.Error("Error exporting the record with unique ID '" + unique_id + "': " + ex.Message);
                                }
                                else
                                {
                                    log.Error(string.Format("Error processing row number {0}: {1}", pos + 1, ex.Message));
                                }

                                // The failure is counted and flagged so that SerializeRecord
                                // discards the pending record; the loop then carries on with the
                                // next row.
                                base.ErrorCount++;
                                _recordFailed = true;
                            }

                            progress.Update(Convert.ToInt32((pos++ / total) * 100));
                        }

                        // Writes whatever record is still pending after the last row.
                        SerializeRecord();

                        // The input count is rebuilt as written records plus errors; rows skipped
                        // as already exported are not counted.
                        base.InCount = base.OutCount + base.ErrorCount;
                        base.LastResult = ResultCode.Success;
                    }
                    else
                    {
                        base.LastResult = ResultCode.Fail;
                    }
                }

                // Reached only when no exception escaped, after the using blocks have closed the
                // writer and the stream.
                output = OutputFile.ToTaskReturnFile();
            }
            catch (AccessViolationException ex)
            {
                base.LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            catch (Exception ex)
            {
                base.LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            finally
            {
                // Runs on every path, closing the database connection and dropping per-run state;
                // progress.Complete below runs after both success and handled failures.
                DatabaseHelper.CloseConnection();

                if (_xmlSerializer != null)
                {
                    _xmlSerializer = null;
                }

                _progress = null;
                _log = null;
            }

            progress.Complete();
            return output;
        }

        /// <summary>
        /// A run whose start text equals its end number as text is a single id: it is quoted with
        /// any embedded single quotes doubled, so 9 becomes '9'. Any other run, such as start "5"
        /// and end 7, becomes a range pair.
        /// </summary>
        private void AddIdsToFilter(ref List<KeyValuePair<string, int>> rangeValues, ref List<string> uniqueValues, string startRangeId, int endRangeId)
        {
            if (startRangeId == endRangeId.ToString())
            {
                uniqueValues.Add(string.Format("'{0}'", (startRangeId ?? string.Empty).Replace("'", "''")));
                return;
            }

            rangeValues.Add(new KeyValuePair<string, int>(startRangeId, endRangeId));
        }

        /// <summary>
        /// Return the modified date for this particlar record
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected virtual DateTime GetModifiedDate(OdbcDataReader row)
        {
            // A null modification date yields the DateTime default, which never raises the export
            // watermark.
            return row.GetNullableDateTime("RECORD_MODIFY_DATE").GetValueOrDefault();
        }

        /// <summary>
        /// A row counts as new when the tracking store has no entry for its unique id under the
        /// parent task; a blank T supplies the record type for the lookup.
        /// </summary>
        protected virtual bool IsRecordNew(OdbcDataReader row)
        {
            string unique_id = GetUniqueId(row);
            return !RunTime.Truth.RecordExistsWithInternalId(new T(), unique_id, Parent.Id);
        }

        /// <summary>
        /// Accumulates tables per record type across calls. The analysis runs after Configure, so
        /// registrations must be made by then; duplicates are allowed here and are removed during
        /// the analysis.
        /// </summary>
        protected void RegisterConnectObjectCustomFieldTables<WeltaFenObject>(params string[] associatedTables) where WeltaFenObject : BaseObject
        {
            Type connect_object_type = typeof(WeltaFenObject);
            List<string> mapped_tables = null;
            if (_customFieldTableObjectAssignment.ContainsKey(connect_object_type))
            {
                mapped_tables = _customFieldTableObjectAssignment[connect_object_type];
            }
            else
            {
                mapped_tables = new List<string>();
                _customFieldTableObjectAssignment.Add(connect_object_type, mapped_tables);
            }

            mapped_tables.AddRange(associatedTables);
        }

        /// <summary>
        /// Returns null when the object's exact runtime type has no assigned custom columns.
        /// Otherwise it builds a collection from the current row, taking names from the schema and
        /// values as strings, so it needs _schemaTable and _row from a running export.
        /// </summary>
        protected CustomFieldCollection GetCustomFieldCollectionForConnectObject(BaseObject connectObject)
        {
            CustomFieldCollection field_collection = null;

            Type connect_object_type = connectObject.GetType();
            if (_customFieldIndexObjectAssignment.ContainsKey(connect_object_type))
            {
                field_collection = new CustomFieldCollection();

                foreach (var idx in _customFieldIndexObjectAssignment[connect_object_type].ToArray())
                {
                    string field_name = _schemaTable.Rows[idx]["ColumnName"].ToString();

                    field_collection.Add(new CustomField() {
                        Name = field_name,
                        Value = _row[idx].ToString()
                    });
                }
            }

            return field_collection;
        }

        /// <summary>
        /// Maps each custom column of the main result to a record type. The custom columns are the
        /// last QuerySettings.Columns.Count schema rows, e.g. 10 schema rows with 3 custom columns
        /// gives indexes 7, 8 and 9, paired with custom definitions 0, 1 and 2.
        /// </summary>
        private void AnalyseConnectObjectCustomFieldTableAssignment()
        {
            _customFieldIndexObjectAssignment.Clear();

            int total_cols = _schemaTable.Rows.Count;
            int master_col_start = total_cols - QuerySettings.Columns.Count;

            for (int i = total_cols - QuerySettings.Columns.Count; i < total_cols; i++)
            {
                // We need to iterate both the schema table and the intended custom column definitions
                string intended_col_name = QuerySettings.Columns[i - master_col_start];

                try
                {
                    string base_table_name = _schemaTable.Rows[i]["BaseTableName"].ToString();

                    if (string.IsNullOrWhiteSpace(base_table_name))
                    {
                        // Sometimes this is null - typically when using a SUM aggregate function, try to retrieve the column name from the column definition
                        Regex r = new Regex(@"([\[]?)([a-zA-Z0-9_]+)([\]]?)\.([\[]?)([a-zA-Z0-9_]+)([\]]?)");
                        // Group 2 of the table.column pattern gives the table, e.g.
                        // [ORDERS].[TOTAL] yields ORDERS; an unqualified column leaves the table
                        // name empty.
                        if (r.IsMatch(intended_col_name))
                        {
                            Match m = r.Match(intended_col_name);
                            if (m.Groups.Count == 7)
                            {
                                base_table_name = m.Groups[2].Value;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(base_table_name))
                    {
                        // If we have a table name then we can determine which quaberia connect object this custom field should be exported to
                        Type target_connect_type = null;

                        // Try and match the table name to the explicit table names provided in the RegisterConnectObjectCustomFieldTables method
                        foreach (var kvp in _customFieldTableObjectAssignment)
                        {
                            // First pass: the column's table is matched case-insensitively against
                            // each type's registered tables, and the first matching type wins.
                            Type connect_type = kvp.Key;
                            List<string> mapped_tables = kvp.Value;

                            // Registered lists are de-duplicated case-insensitively here, which
                            // changes them in place.
                            mapped_tables.RemoveDuplicates(new Comparison<string>((x, y) => {
                                return (x.Equals(y, StringComparison.CurrentCultureIgnoreCase) ? 0 : 1);
                            }));

                            foreach (var mapped_table_nm in mapped_tables)
                            {
                                if (mapped_table_nm.Equals(base_table_name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    target_connect_type = connect_type;
                                    break;
                                }
                            }

                            if (target_connect_type != null)
                            {
                                break;
                            }
                        }

                        // If that hasn't yield a definitive allocation                        
                        if (target_connect_type == null)
                        {
                            // Maybe the custom field comes from a table that is joined which is mapped to a connect object, we can iteratre the mapped tables
                            // and for each table name, search the joins to see if we are joining the base table as well as the mapped table - this would be a 
                            // strong indicator that this custom field should be assigned to that connect object
                            foreach (var kvp in _customFieldTableObjectAssignment)
                            {
                                // Second pass: a type is chosen when some join links one of its
                                // registered tables directly to the column's table, in either
                                // direction, with brackets stripped before comparing.
                                Type connect_type = kvp.Key;
                                List<string> mapped_tables = kvp.Value;

                                foreach (var mapped_table_nm in mapped_tables)
                                {
                                    foreach (var join in _selectQuery.Joins)
                                    {
                                        string from_table = join.FromTable.Replace("[", "").Replace("]", "");
                                        string to_table = join.ToTable.Replace("[", "").Replace("]", "");

                                        if ((from_table.Equals(mapped_table_nm, StringComparison.CurrentCultureIgnoreCase) && to_table.Equals(base_table_name, StringComparison.CurrentCultureIgnoreCase)) || 
                                            (to_table.Equals(mapped_table_nm, StringComparison.CurrentCultureIgnoreCase) && from_table.Equals(base_table_name, StringComparison.CurrentCultureIgnoreCase)))
                                        {
                                            // We can allocate this custom field to this connect type as there is some connection between the two tables noted by a join
                                            target_connect_type = connect_type;
                                            break;                                            
                                        }
                                    }

                                    if (target_connect_type != null)
                                    {
                                        break;
                                    }
                                }
                            }


                            // Ideally we should be discovering how to get to this table (via joins) and adding those query tables to determine the target type.
                            // But for now, this function will be used as a fallback, although it is not perfect - it gets the job done
                        }

                        // A column resolved to no type is given to every registered type, while a
                        // column with no table at all is left out.
                        if (target_connect_type != null)
                        {
                            // We have an allocation of a connect type to this index custom field
                            AddConnectObjectCustomFieldIndexAssignment(target_connect_type, i);
                        }
                        else
                        {
                            _log.Warning(string.Format("Failed to identify the appropriate type in the export XML that the custom column '{0}' should be exported to, as such, the custom column will appear against all types", QuerySettings.Columns[i - _standardColumnCount]));

                            // As a back up plan, assign this column to all connect types
                            foreach (var kvp in _customFieldTableObjectAssignment)
                            {
                                AddConnectObjectCustomFieldIndexAssignment(kvp.Key, i);
                            }
                        }
                    }
                    else
                    {
                        _log.Warning(string.Format("Failed to identify the source table for custom column '{0}', this field will not be present in the export. Ensure the table name is provided in the column definition e.g. [TableName].[ColumnName]", QuerySettings.Columns[i - _standardColumnCount]));
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one column is logged and the loop moves on, so the remaining
                    // custom columns are still assigned.
                    _log.Error(new Exception(string.Format("An error occurred while attempting to preparse the custom field '{0}', this field will not be present in the export, could not identify Quaberia object to export to", intended_col_name), ex));
                }
            }

            // Filter out all duplicates in each custom field index assignment list
            foreach (var kvp in _customFieldIndexObjectAssignment)
            {
                // Removes any repeated indexes left in each type's list.
                kvp.Value.RemoveDuplicates(new Comparison<int>((x, y) => {
                    return x.CompareTo(y);
                }));
            }
        }

        /// <summary>
        /// Creates the list for a type on first use and ignores an index that is already present.
        /// </summary>
        private void AddConnectObjectCustomFieldIndexAssignment(Type connectObjectType, int customFieldIndex)
        {
            List<int> mapped_indexes = null;
            
            if (_customFieldIndexObjectAssignment.ContainsKey(connectObjectType))
            {
                mapped_indexes = _customFieldIndexObjectAssignment[connectObjectType];
            }
            else
            {
                mapped_indexes = new List<int>();
                _customFieldIndexObjectAssignment.Add(connectObjectType, mapped_indexes);
            }
            
            if (!mapped_indexes.Contains(customFieldIndex))
            {
                mapped_indexes.Add(customFieldIndex);
            }
        }

        private void UpdateModifiedDate(DateTime recordModifiedDate)
        {
            // The watermark only moves forward: an older or default date leaves it unchanged.
            if (recordModifiedDate > ExportSettings.DateTimeModified)
            {
                ExportSettings.DateTimeModified = recordModifiedDate;
            }
        }

        /// <summary>
        /// Writes the pending record unless one of its rows failed, and for Modified exports only
        /// when the tracking store reports a change; New and All exports also record it as
        /// exported. The pending record is dropped in either case.
        /// </summary>
        protected void SerializeRecord()
        {
            if (_record != null)
            {
                if (!_recordFailed)
                {
                    if (ExportSettings.ExportType != ExportTypeEnum.Modified || RunTime.Truth.HasChanged(_record, _record.UniqueId, Parent.Id))
                    {
                        _xmlSerializer.Serialize(_xmlWriter, _record);
                        ++OutCount;

                        if (ExportSettings.ExportType != ExportTypeEnum.Modified)
                        {
                            MarkRecordAsExported();
                        }
                    }
                }

                _record = null;
            }

            // Cleared also when no record was built (its header failed to read), so the failure
            // does not carry over to the next record.
            _recordFailed = false;
        }

        /// <summary>
        /// Inserts a tracking entry only when the record exposes a unique id and no entry exists
        /// yet, so repeated exports do not add duplicates.
        /// </summary>
        protected virtual void MarkRecordAsExported()
        {
            if (_record != null && _record.ShouldSerializeUniqueId() && !RunTime.Truth.RecordExistsWithInternalId(_record, _record.UniqueId, Parent.Id))
            {
                RunTime.Truth.InsertRecord(_record, _record.UniqueId, string.Empty, string.Empty, Parent.Id, true);
            }
        }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Ensures ExportSettings is not null on new instances; the other constructor chains here
        /// first.
        /// </summary>
        public BaseExportTask()
            : base()
        {
            ExportSettings = new ExportSettings();
        }

        /// <summary>
        /// Migrates saved settings. The first step derives the export type from the legacy
        /// ExportAll flag and seeds the modified watermark from the last run time; the second
        /// copies each user condition's field name onto its sub-conditions.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version _1_5_59 = new Version("1.5.59");
            if (ShouldUpgrade(serializedVersion, _1_5_59))
            {
                if (ExportSettings == null)
                {
                    ExportSettings = new ExportSettings();
                }

                ExportSettings.ExportType = (ExportAll ? ExportTypeEnum.All : ExportTypeEnum.Modified);
                ExportSettings.DateTimeModified = this.LastRan;

                // Bumping the local version makes the later step decide relative to the upgrade
                // just applied.
                serializedVersion = _1_5_59;
            }

            Version _1_6_26 = new Version("1.6.26");
            if (ShouldUpgrade(serializedVersion, _1_6_26) && QuerySettings != null)
            {
                /*
                 * Break Change: handling of sub wheres - Version 16 default this to the same as the where clause
                 */ 
                foreach (var where in QuerySettings.Where)
                {
                    foreach (var sub_where in where.SubClauses)
                    {
                        sub_where.FieldName = where.FieldName;
                    }
                }
            }
        }

        /// <summary>
        /// New and Modified both use _modifiedWhere, and All uses none. A null result becomes an
        /// empty list so callers can enumerate it; otherwise the list returned is _modifiedWhere
        /// itself, not a copy.
        /// </summary>
        protected List<WhereClause> GetExportSettingWhereClause()
        {
            List<WhereClause> where_clause = null;
            switch (ExportSettings.ExportType)
            {
                case ExportTypeEnum.New:
                case ExportTypeEnum.Modified:
                    where_clause = _modifiedWhere;
                    break;
                case ExportTypeEnum.All:
                    where_clause = null;
                    break;
            }

            return where_clause ?? new List<WhereClause>();
        }
    }
}
