/*
 * Exports rows of the persistent type S to an XML file as serialized Z records, one query page at
 * a time, and moves the stored OpLock and creation-date watermarks so the next Modified or New run
 * finds only later changes. RunInternal opens the output writer and connects. It lets the subclass
 * initialise and register custom-field tables, resolves configured custom columns to properties or
 * metadata fields through reflection, builds the filtered and joined query, and hands it to a
 * LargeDataSetEnumerableOperation that calls Process for each key. Process reloads the full
 * object, asks the subclass's ProcessRecord for the export record and serializes it, stripping
 * configured byte sequences when the first serialization fails. Helpers used by ProcessRecord
 * raise a shared working OpLock as they read child rows, and that value is saved to the settings
 * only when a run ends with no cancellation or exception.
 */
using Sage.Accounting;
using Sage.Common.ApplicationServer;
using Sage.Common.Data;
using Sage.Common.DataAccess;
using Sage.Common.DataAccess.Builder;
using Sage.Common.EnumerableOperations;
using Sage.ObjectStore;
using Sage.ObjectStore.Builder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10;
using WeltaFen.Sage200V10.Objects;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using ListExtensions = Quaberia.Core.Objects.ListExtensions;
using Core = Quaberia.Core;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V12
{
  /// <summary>
  /// Subclasses supply the collection, the key property, the New and Modified filters, the element
  /// name, ProcessRecord and the serialize-error hook. S needs a public parameterless constructor
  /// because AddJoins creates one as the query owner.
  /// </summary>
  public abstract class BaseSdkExportTaskRuntime<S, Z> : BaseSage200TaskRuntime, IBaseSdkExportTask
    where S : PersistentObject, new()
    where Z : BaseObject
  {
    #region Property Declarations

    /// <summary>
    /// Target of the XML output; RunInternal opens it for writing and, on success, turns it into
    /// the returned file.
    /// </summary>
    public QuaberiaObject OutputFile { get; set; } = new QuaberiaObject();

    /// <summary>
    /// Assigning non-null settings also links them back to this runtime through
    /// SetParentSdkExportTask, so assign through this property rather than the backing field.
    /// </summary>
    public SdkExportSettings ExportSettings
    {
      get { return _exportSettings; }
      set
      {
        _exportSettings = value;

        if (_exportSettings != null)
          _exportSettings.SetParentSdkExportTask(this);
      }
    }

    private SdkExportSettings _exportSettings;

    /// <summary>
    /// User-defined joins, extra where entries and custom columns; each Columns string is parsed by
    /// GetCustomFieldColumnAndTable, in the form [Table].[Column] AS Alias.
    /// </summary>
    public QuerySettings<Sage200SdkJoin> SdkQuerySettings { get; set; } = new QuerySettings<Sage200SdkJoin>();
    /// <summary>
    /// Strings whose encoded bytes are stripped from a record's XML when its first serialization
    /// throws; with an empty list such a failure counts as an error instead.
    /// </summary>
    public List<string> CleanseCharacters { get; set; } = new List<string>();

    /// <summary>
    /// When false, GetRecord calls its loader every time and keeps nothing.
    /// </summary>
    public bool UseCaching { get; set; } = true;

    #endregion Property Declarations

    #region Private Field Declarations

    /// <summary>
    /// Writer for the whole output document; SerializeRecord appends each record to it after the
    /// record passes its own check.
    /// </summary>
    private XmlWriter m_XmlWriter;
    private XmlSerializer m_XmlSerializer;
    /// <summary>
    /// Divisor for the progress percentage; RunInternal sets it to the page size, so progress
    /// climbs again from zero on each page.
    /// </summary>
    private float m_Total;
    private int m_Count;
    /// <summary>
    /// Page number used only in the "Processing page" log line.
    /// </summary>
    private int m_CurrentPage = 1;

    /// <summary>
    /// Highest OpLock seen during this run, seeded from the settings; copied back to
    /// ExportSettings.OpLock only after a pass that is neither cancelled nor stopped by an
    /// exception.
    /// </summary>
    private long m_WorkingOpLock;
    /// <summary>
    /// Latest creation date seen during this run, kept under the same rule as the working OpLock.
    /// </summary>
    private DateTime m_WorkingCreatedDate;

    /// <summary>
    /// Encoded forms of CleanseCharacters, rebuilt at the start of each run with the same encoding
    /// the record writers use, so they match the serialized bytes.
    /// </summary>
    private List<Byte[]> _byteSignaturesToRemove;
    /// <summary>
    /// Every dictionary handed to GetRecord, kept so the finally block of RunInternal can clear
    /// them all.
    /// </summary>
    protected List<Dictionary<string, object>> _recordCaches;

    #endregion Private Field Declarations

    #region Custom Field Declarations

    /// <summary>
    /// Paging operation, held in a field so Process can set Cancel on it.
    /// </summary>
    private LargeDataSetEnumerableOperation _operation;
    /// <summary>
    /// Export record type to the table names whose custom columns it can carry; filled by
    /// RegisterConnectObjectCustomFieldTables and widened by ProcessCustomFields.
    /// </summary>
    private Dictionary<Type, List<string>> _customFieldTableObjectAssignment;
    /// <summary>
    /// Custom column string to reflected properties carrying MetaDataFieldAttribute, at most one
    /// per candidate PersistentObject type.
    /// </summary>
    private Dictionary<string, List<System.Reflection.PropertyInfo>> _customFieldToPropertyAssignment;
    /// <summary>
    /// Custom column string to the PersistentObject type and actual column name of a metadata
    /// Field, used when no matching property was found.
    /// </summary>
    private Dictionary<string, Tuple<Type, string>> _customFieldToPersistentObjectFieldsCollection;
    /// <summary>
    /// Cache of navigation properties keyed by parent object and child table name; only successful
    /// lookups are stored.
    /// </summary>
    private Dictionary<Tuple<PersistentObject, string>, System.Reflection.PropertyInfo> _persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName;
    private System.Reflection.Assembly _persistentObjectAssembly;
    private Joins _joins;
    /// <summary>
    /// Both come from GetCollection: this one is paged for keys, and the next one reloads one full
    /// object per key in Process.
    /// </summary>
    private PersistentObjectCollection _largeDataSetEnumerablePersistentObjects;
    private PersistentObjectCollection _processPersistentObjects;

    #endregion Custom Field Declarations

    #region Oplock Fields

    /// <summary>
    /// Custom columns still being exported. GetCustomFieldValues removes a column that hits the
    /// recursion limit, which affects later records only, since each record works on its own copy.
    /// </summary>
    private List<string> _workingCustomFields;
    /// <summary>
    /// Task OpLock as big-endian bytes and as query text, prepared before Initialise so subclasses
    /// can use them in their filters.
    /// </summary>
    protected Byte[] _oplockBytes;
    protected string _oplockQuery;

    #endregion Oplock Fields

    #region CustomField Persistent Objects Collection

    /// <summary>
    /// Nesting limit for related-object lookups: GetCustomFieldValues navigates while the counter
    /// is 0 to 4, so up to five levels, and a lookup reached at depth 5 gives up.
    /// </summary>
    private const int MAXIMUM_RELATED_RECORD_CUSTOM_FIELD_RECURSION = 4;

    /// <summary>
    /// Current navigation depth; Process resets it to zero for each record and GetCustomFieldValues
    /// raises and lowers it around each nested lookup.
    /// </summary>
    private int _relatedRecordCustomFieldRecursionCounter = 0;
    /// <summary>
    /// Copy of the working custom columns for the record being processed;
    /// AddCustomFieldCollectionToConnectObject reads it, so that method works only inside Process.
    /// </summary>
    protected List<string> _currentRecordCustomFields;
    /// <summary>
    /// Set by the outermost AddCustomFieldCollectionToConnectObject call so that nested calls can
    /// tell they are not the top level.
    /// </summary>
    private PersistentObject _currentPersistentObject;

    #endregion CustomField Persistent Objects Collection

    #region Internal Methods

    /// <summary>
    /// Copies the task's configuration onto this runtime, runs the export, then copies the result
    /// code and counters back onto the task. RunInternal catches its own export errors, so the
    /// counters are copied back even then; only an exception escaping this method logs, sets Fail
    /// and returns an empty object without copying.
    /// </summary>
    internal Core.Objects.QuaberiaObject Run<T>(T task, IProgress progress, Core.Interfaces.ILog log, Core.Objects.QuaberiaObject input) where T : BaseSdkExportTask
    {
      try
      {
        //Map the old to the new
        this.CleanseCharacters = task.CleanseCharacters;
        this.ConnectionPointer = task.ConnectionPointer;
        this.ExportSettings = task.ExportSettings;
        this.OutputFile = task.OutputFile;
        this.Parent = task.Parent;
        this.SdkQuerySettings = task.SdkQuerySettings;

        //Run the internal code
        var returnFile = RunInternal(progress, log, input);

        //Map the results back
        task.LastResult = this.LastResult;
        task.InCount = this.InCount;
        task.OutCount = this.OutCount;
        task.ErrorCount = this.ErrorCount;

        return returnFile;
      }
      catch (Exception ex)
      {
        log.Error(ex);
        this.LastResult = ResultCode.Fail;
        return new Core.Objects.QuaberiaObject();
      }
    }

    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Resets counters and per-run lookups, then builds the document: a Company root with xsi and
    /// xsd namespace declarations and a subclass-named container inside it. When Connect fails the
    /// document is still closed and the result is Fail. Export errors are caught and logged here,
    /// and the finally block drops the reflection caches and clears every registered record cache
    /// so nothing carries into the next run.
    /// </summary>
    internal Core.Objects.QuaberiaObject RunInternal(IProgress progress, Core.Interfaces.ILog log, Core.Objects.QuaberiaObject input)
    {
      var returnFile = new Core.Objects.QuaberiaObject(QuaberiaObjectType.StaticValue);
      progress.Update(0);

      // Working watermarks start from the stored values and only move upward during the run.
      m_WorkingOpLock = this.ExportSettings.OpLockValue;
      m_WorkingCreatedDate = this.ExportSettings.DateTimeCreated;

      m_Count = 0;
      m_Total = 0;

      //Intialise Custom Field captures
      _customFieldTableObjectAssignment = new Dictionary<Type, List<string>>();
      _customFieldToPropertyAssignment = new Dictionary<string, List<System.Reflection.PropertyInfo>>();
      _customFieldToPersistentObjectFieldsCollection = new Dictionary<string, Tuple<Type, string>>();
      _persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName = new Dictionary<Tuple<PersistentObject, string>, System.Reflection.PropertyInfo>();

      try
      {
        _byteSignaturesToRemove = new List<byte[]>();

        foreach (string s in CleanseCharacters)
        {
          _byteSignaturesToRemove.Add(RunTime.DefaultEncoding.GetBytes(s));
        }

        // Document writer with CheckCharacters off, so it takes text that the checked per-record
        // serialization in SerializeRecord would reject; CloseOutput closes the file stream when
        // the writer is disposed.
        var settings = new XmlWriterSettings()
        {
          Indent = true,
          Encoding = RunTime.DefaultEncoding,
          CloseOutput = true,
          //Prevent CDATA values from not being escaped BAU-1258.
          CheckCharacters = false
        };
        using (var stream = OutputFile.OpenWrite("Output File"))
        using (m_XmlWriter = XmlWriter.Create(stream, settings))
        {
          m_XmlWriter.WriteStartElement("Company");
          //set the XSI schema
          m_XmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
          m_XmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
          // The container element named by the subclass holds all records; WriteEndDocument later
          // closes both it and Company.
          m_XmlWriter.WriteStartElement(GetElementName());

          if (Connect())
          {
            var whereSettings = new WhereSettings();

            //Calls to initialise the SDK export rules e.g. setting up query settings
            BaseSdkExportInitialise();
            ProcessCustomFields();

            // Created once per run and reused by SerializeRecord for every record and for the
            // cleanse round trip.
            m_XmlSerializer = new XmlSerializer(typeof(Z));

            //Set the filter on the collection
            var filter = new Filter(GetKeyFilterProperty(), FilterOperator.GreaterThan, DbKey.Null);

            // Both collections are disposed when the export ends; the field references keep
            // pointing at them until the next run.
            using (var collection = _largeDataSetEnumerablePersistentObjects = GetCollection())
            using (var processCollection = _processPersistentObjects = GetCollection())
            {
              //Set the timeout
              _largeDataSetEnumerablePersistentObjects.Timeout = ExportSettings.Timeout;
              _processPersistentObjects.Timeout = ExportSettings.Timeout;

              // An export type not listed here adds no type-specific filter, so only custom where
              // entries, if any, restrict the rows.
              switch (ExportSettings.ExportType)
              {
                case Core.Objects.ExportTypeEnum.Modified:
                  // Modified runs also add OpLock tests on joined tables flagged
                  // DetectModifications, so a change only in a joined row still selects the parent
                  // row.
                  whereSettings.WhereClauses.AddRange(GetModifiedFilters(collection));
                  GetModifiedFiltersForCustomJoinedTables(whereSettings);

                  log.Info($"Exporting modified {typeof(Z).GetPluralFriendlyName()} where OpLock > {GetTaskOpLockValueForQuery()}");
                  break;

                case Core.Objects.ExportTypeEnum.New:
                  whereSettings.WhereClauses.AddRange(GetNewFilters(collection));

                  log.Info($"Exporting new {typeof(Z).GetPluralFriendlyName()} created since {ExportSettings.DateTimeCreated}");
                  break;
              }

              // Joins must be on the collection before _joins is captured and before
              // LogCustomQuery reads it.
              AddJoins(collection);
              _joins = _largeDataSetEnumerablePersistentObjects.Joins;

              // Custom where entries go into every clause; when there is no clause, one empty
              // clause is created first so they still apply. Example: filters giving two clauses
              // plus one custom entry leave that entry in both clauses.
              if (SdkQuerySettings.Where.Count > 0)
              {
                if (whereSettings.WhereClauses.Count == 0)
                  whereSettings.WhereClauses.Add(new WhereClause());

                foreach (var whereClause in whereSettings.WhereClauses)
                {
                  whereClause.Where.AddRange(SdkQuerySettings.Where);
                }
              }
              // Filter text is fixed here, before the key filter and key column are added below.
              collection.Query.FilterText = whereSettings.GenerateQuery();

              InCount = 0;

              m_Total = 0.0f;
              m_CurrentPage = 1;
              // m_Total ends equal to the page size, e.g. 500 for a page size of 500; Process
              // divides its in-page count by it.
              m_Total = ExportSettings.PageSize;
              collection.Query.Filters.Add(filter);
              // The paged query carries the key column; Process reloads the full row by this key.
              collection.Query.Columns.Add(new Column(GetKeyFilterProperty(), AggregateFunction.None, true));

              //write out the debug SQL query only if debug mode is enabled
              if (log.TaskDebugLoggingEnabled && log.GlobalDebugLoggingEnabled)
              {
                LogCustomQuery(collection.Query);
              }

              // Per-run list of custom columns; its contents seed each record's copy in Process.
              _workingCustomFields = new List<string>();

              if (SdkQuerySettings.Columns != null && SdkQuerySettings.Columns.Count > 0)
                _workingCustomFields.AddRange(SdkQuerySettings.Columns);

              // Pages through the collection PageSize rows at a time, taking each row's key from
              // GetKey and calling Process per row; Process writes the output itself and returns
              // null.
              _operation = LargeDataSetEnumerableOperation.Op(
                  collection,
                  filter,
                  GetKey,
                  ExportSettings.PageSize,
                  Process);
              _operation.Evaluate();

              // Watermarks are saved only when paging finished uncancelled; a cancelled run keeps
              // the old values, so the same rows qualify again next time.
              if (!progress.Cancelled)
              {
                ExportSettings.OpLock = m_WorkingOpLock;
                ExportSettings.DateTimeCreated = m_WorkingCreatedDate;

                returnFile = OutputFile.ToTaskReturnFile();
                LastResult = ResultCode.Success;
              }
              else
              {
                LastResult = ResultCode.Cancelled;
              }
            }
          }
          else
          {
            LastResult = ResultCode.Fail;
          }

          // Closes the container and Company elements even after a cancel or a failed connection,
          // so the file is well-formed XML.
          m_XmlWriter.WriteEndDocument();
        }
      }
      catch (Exception e)
      {
        // A failure anywhere, including during paging, skips the watermark update above.
        LastResult = ResultCode.Fail;
        log.Error(e);
      }
      finally
      {
        if (m_XmlSerializer != null) { m_XmlSerializer = null; }

        _customFieldTableObjectAssignment = null;
        _customFieldToPropertyAssignment = null;
        _persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName = null;
        _persistentObjectAssembly = null;
        _joins = null;

        // Clearing each dictionary matters because subclasses hold their own references to them;
        // dropping the list alone would leave their entries in place.
        if (_recordCaches != null)
        {
          foreach (var c in _recordCaches)
          {
            c.Clear();
          }
          _recordCaches.Clear();
          _recordCaches = null;
        }
      }

      return returnFile;
    }

    /// <summary>
    /// Writes the custom columns, joins and where text to the debug log. It reads
    /// _customFieldToPropertyAssignment and _joins, so it must run after ProcessCustomFields and
    /// AddJoins; columns resolved only to metadata fields are not listed. A join prints from its
    /// first key pair, e.g. "LEFT JOIN B ON B.Id = A.BId".
    /// </summary>
    public void LogCustomQuery(Query query)
    {
      if (SdkQuerySettings.Columns.Count > 0)
      {
        System.Text.StringBuilder columnsString = new System.Text.StringBuilder("Selecting custom columns: ");
        bool isFirst = true;
        foreach (string key in _customFieldToPropertyAssignment.Keys)
        {
          if (!isFirst)
          {
            columnsString.Append(", ");
          }

          columnsString.Append(key);
          isFirst = false;
        }
        Parent.Log.Debug(columnsString.ToString());
      }

      if (SdkQuerySettings.Joins.Count > 0)
      {
        System.Text.StringBuilder joinsString = new System.Text.StringBuilder("Joining custom tables: ");
        // Iterates every join on the collection, not only the custom ones; a join without keys
        // leaves a blank line.
        for (int i = 0; i < _joins.Count; i++)
        {
          if (i > 0)
          {
            joinsString.AppendLine();
          }

          Join join = _joins[i];
          if (join.Keys.Count > 0)
          {
            string joinType;
            switch (join.Type)
            {
              case JoinType.Left:
                joinType = "LEFT";
                break;
              case JoinType.Right:
                joinType = "RIGHT";
                break;
              // Other join types print as their enum name in upper case.
              default:
                joinType = join.Type.ToString().ToUpper();
                break;
            }

            joinsString.AppendFormat(
              "{0} JOIN {1} ON {1}.{2} = {3}.{4}",
              joinType,
              join.RightTable,
              join.Keys[0].RightColumn,
              join.LeftTable,
              join.Keys[0].LeftColumn);
          }
        }

        Parent.Log.Debug(joinsString.ToString());
      }
      if (SdkQuerySettings.Where.Count > 0)
      {
        Parent.Log.Debug($"Running custom query: WHERE {query.FilterText}");
      }
    }

    /// <summary>
    /// Prepares both OpLock forms before Initialise so subclass setup can use _oplockBytes and
    /// _oplockQuery.
    /// </summary>
    private void BaseSdkExportInitialise()
    {
      _oplockBytes = GetTaskOpLockAsByteArray();
      _oplockQuery = GetTaskOpLockValueForQuery();

      Initialise();
    }

    #endregion Private Methods

    #region Virtual Methods

    /// <summary>
    /// Hook for subclass setup, run after connecting and before custom fields are resolved; the
    /// place to call RegisterConnectObjectCustomFieldTables.
    /// </summary>
    protected virtual void Initialise()
    {
    }

    #endregion Virtual Methods

    #region Abstract Methods

    internal abstract PersistentObjectCollection GetCollection();

    internal abstract string GetKeyFilterProperty();

    internal abstract List<WhereClause> GetNewFilters(PersistentObjectCollection collection);

    internal abstract List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection);

    internal abstract string GetElementName();

    #endregion Abstract Methods

    #region Process

    /// <summary>
    /// Called by the paging operation for each key row. It reloads the full object by primary key
    /// into the second collection, builds the record through ProcessRecord, fills its external id
    /// and serializes it; a null record is skipped without counting. Once cancelled it stops the
    /// operation instead of processing, and it returns null in every case.
    /// </summary>
    private Z Process(object item)
    {
      if (!Parent.Progress.Cancelled)
      {
        if (_processPersistentObjects.Query == null) { _processPersistentObjects.Query = new Query(_processPersistentObjects.Owner); }

        _processPersistentObjects.Query.Filters.Clear();
        // The paged row supplies only its key; an equality filter on the key property loads
        // exactly that row.
        _processPersistentObjects.Query.Filters.Add(new Filter(GetKeyFilterProperty(), FilterOperator.Equals, ((PersistentObject)item).PrimaryKey.Value.ToString()));
        _processPersistentObjects.Find();
        _relatedRecordCustomFieldRecursionCounter = 0;

        _currentRecordCustomFields = new List<string>();
        if (_workingCustomFields != null && _workingCustomFields.Count > 0)
          _currentRecordCustomFields.AddRange(_workingCustomFields);

        // When Find loads nothing, First is null and ProcessRecord receives null.
        var record = ProcessRecord((S)_processPersistentObjects.First);
        ReadExternalIdFromTruth(ref record);

        //Clear the custom fields from the relevant collections
        _currentRecordCustomFields.Clear();
        _currentRecordCustomFields = null;

        if (record != null)
        {
          SerializeRecord(record);
          InCount++;
        }

        // Progress with PageSize 100: the first call logs page 1 and reports 0%. The call made
        // while m_Count is 100 reports 100% and leaves m_Count at 101, which exceeds the page
        // size, so it resets and the next call logs page 2.
        if (m_Count == 0)
          Parent.Log.Info($"Processing page {m_CurrentPage}");

        Parent.Progress.Update(System.Convert.ToInt32((m_Count++ / m_Total) * 100.0f));
        if (m_Count > ExportSettings.PageSize)
        {
          m_Count = 0;
          m_CurrentPage++;
        }
      }
      else
      {
        _operation.Cancel = true;
      }

      return null;
    }

    /// <summary>
    /// Looks up the external id only when the record has a UniqueId but no Id, so an Id already set
    /// is kept.
    /// </summary>
    protected void ReadExternalIdFromTruth<Type>(ref Type record) where Type : BaseObject
    {
      if (record != null
          && string.IsNullOrEmpty(record.Id)
          && !string.IsNullOrEmpty(record.UniqueId))
      {
        record.Id = RunTime.Truth.GetExternalId(record, record.UniqueId, Parent.Id);
      }
    }

    /// <summary>
    /// Subclass maps the reloaded object to the export record; returning null skips the row.
    /// </summary>
    internal abstract Z ProcessRecord(S item);

    /// <summary>
    /// Serializes the record first to a throwaway memory stream with character checking on, so
    /// invalid XML characters throw before anything reaches the output. On that failure, with
    /// cleanse signatures present, it re-serializes unchecked, strips every signature from the
    /// bytes, deserializes the result back into record and checks it again; the cleansed record is
    /// what gets written. Any other failure goes to ProcessSerializeError and counts as an error,
    /// not an output.
    /// </summary>
    private void SerializeRecord(Z record)
    {
      MemoryStream memoryStream = null;
      XmlWriter xmlWriter = null;

      try
      {
        memoryStream = new MemoryStream();

        xmlWriter = XmlWriter.Create(
            memoryStream,
            new XmlWriterSettings { CloseOutput = true, Indent = true, Encoding = RunTime.DefaultEncoding });

        try
        {
          m_XmlSerializer.Serialize(xmlWriter, record);
        }
        catch (Exception ex)
        {
          // The writer and stream are replaced because the bytes must be captured whole before
          // they can be edited.
          if (_byteSignaturesToRemove.Count > 0)
          {
            //Close these objects to allow for editing the bytes
            if (xmlWriter != null)
            {
              xmlWriter.Close();
              xmlWriter = null;
            }

            if (memoryStream != null)
            {
              memoryStream.Close();
              memoryStream = null;
            }

            //Re-open and serialize the record
            memoryStream = new MemoryStream();
            xmlWriter = XmlWriter.Create(memoryStream,
                                        new XmlWriterSettings
                                        {
                                          CloseOutput = true,
                                          Indent = true,
                                          Encoding = RunTime.DefaultEncoding,
                                          //Prevent CDATA values from not being escaped BAU-1258.
                                          CheckCharacters = false
                                        });
            m_XmlSerializer.Serialize(xmlWriter, record);

            //Convert the memory stream to a list of bytes to manipulate the char sequences we need to remove
            var bytes = new System.Collections.Generic.List<Byte>(memoryStream.ToArray());
            int bytesCount = bytes.Count;

            //Have saved the contents of the memory stream so close these objects
            if (xmlWriter != null)
            {
              xmlWriter.Close();
              xmlWriter = null;
            }

            if (memoryStream != null)
            {
              memoryStream.Close();
              memoryStream = null;
            }

            //Loop through the bytes checking for those chars that we need to remove
            for (int i = 0; i < bytesCount; i++)
            {
              foreach (var byteSignature in _byteSignaturesToRemove)
              {
                //Check that we haven't reached the end of the byte array before checking for a bad char
                if (i < (bytesCount - byteSignature.Length))
                {
                  bool byteSignatureFound = true;

                  //Loop through the bytes checking the ones after the current bad char byte
                  for (int j = 0; j < byteSignature.Length; j++)
                  {
                    if (byteSignature[j] != bytes[i + j])
                    {
                      byteSignatureFound = false;
                      break;
                    }
                  }

                  //This is a bad char so remove it and all its bytes
                  if (byteSignatureFound)
                  {
                    bytes.RemoveRange(i, byteSignature.Length);
                    bytesCount -= byteSignature.Length;

                    //Start the next loop at the same position after removing the last char
                    i--;
                  }
                }
              }
            }

            memoryStream = new MemoryStream(bytes.ToArray());
            // Deserializing replaces record with the cleansed copy, which the main writer
            // serializes below.
            record = (Z)m_XmlSerializer.Deserialize(memoryStream);

            //Release the memeory and clear the list
            bytes.Clear();
            bytes = null;

            //Close these objects to allow for editing the bytes
            if (xmlWriter != null)
            {
              xmlWriter.Close();
              xmlWriter = null;
            }

            if (memoryStream != null)
            {
              memoryStream.Close();
              memoryStream = null;
            }

            //Keep a note that we have altered the record
            memoryStream = new MemoryStream();
            xmlWriter = XmlWriter.Create(memoryStream,
                                        new XmlWriterSettings { CloseOutput = true, Indent = true, Encoding = RunTime.DefaultEncoding });
            m_XmlSerializer.Serialize(xmlWriter, record);
          }
          else
          {
            // With no cleanse signatures, the failure passes to the error handling below.
            throw ex;
          }
        }

        // Reached only after the record passed its check, so OutCount counts records actually
        // written.
        m_XmlSerializer.Serialize(m_XmlWriter, record);
        OutCount++;
      }
      catch (Exception ex)
      {
        ProcessSerializeError(record, ex);
        ErrorCount++;
      }
      finally
      {
        // Closing in finally covers both the success and the error paths.
        if (xmlWriter != null)
        {
          xmlWriter.Close();
          xmlWriter = null;
        }

        if (memoryStream != null)
        {
          memoryStream.Close();
          memoryStream.Dispose();
        }
      }
    }

    /// <summary>
    /// Subclass hook, run with the failing record before the message is logged.
    /// </summary>
    protected abstract void CustomProcessSerializeError(Z record, Exception exception);

    /// <summary>
    /// Logs the outer and inner messages joined by " : ", as in "Outer text : Inner text"; deeper
    /// inner exceptions are not included.
    /// </summary>
    private void ProcessSerializeError(Z record, Exception exception)
    {
      CustomProcessSerializeError(record, exception);

      string errorMessage = exception.Message;

      if (exception.InnerException != null)
      {
        errorMessage += " : " + exception.InnerException.Message;
      }

      Parent.Log.Error(errorMessage);
    }

    #endregion Process
    #region Oplock Related Methods

    /// <summary>
    /// Raises the working OpLock to the value in these bytes when higher; helpers call it for each
    /// child row they read, so changes there also move the watermark.
    /// </summary>
    protected void UpdateWorkingOpLock(Byte[] oplockBytes)
    {
      m_WorkingOpLock = GetHighestOplock(m_WorkingOpLock, oplockBytes);
    }

    /// <summary>
    /// Returns the larger of the two; null or unreadable bytes keep currentOplock. Example: a
    /// current value of 100 and bytes reading 250 give 250.
    /// </summary>
    protected long GetHighestOplock(long currentOplock, Byte[] oplockBytes)
    {
      var oplock = GetOplockBytesAsLong(oplockBytes);
      if (oplock.HasValue && oplock > currentOplock) { return oplock.Value; }

      return currentOplock;
    }

    /// <summary>
    /// Returns the later date; equal dates return compareDateTime.
    /// </summary>
    protected DateTime GetHighestDateTimeCreated(DateTime dateTime, DateTime compareDateTime)
    {
      if (dateTime > compareDateTime) { return dateTime; }

      return compareDateTime;
    }

    /// <summary>
    /// Reads the bytes as a big-endian 64-bit number, reversing a copy on little-endian machines so
    /// the caller's array is untouched. Example: 00 00 00 00 00 00 01 00 gives 256. Null input, or
    /// fewer than eight bytes, which makes ToInt64 throw, gives null; with more than eight, the
    /// last eight are read.
    /// </summary>
    protected long? GetOplockBytesAsLong(Byte[] oplockBytes)
    {
      if (oplockBytes != null)
      {
        try
        {
          Byte[] localCopy = new Byte[oplockBytes.Length];
          Array.Copy(oplockBytes, localCopy, oplockBytes.Length);

          if (BitConverter.IsLittleEndian)
          {
            Array.Reverse(localCopy);
          }

          return BitConverter.ToInt64(localCopy, 0);
        }
        catch { }
      }

      return null;
    }

    protected void UpdateWorkingCreatedDate(DateTime createdDate)
    {
      // Plus one second to account for DateTime not including milliseconds
      // within the database entry, otherwise self updating records (like references) will
      // include themselves in the New filters, but not the Modified. The references
      // export uses the opLock.
      if (createdDate > m_WorkingCreatedDate) { m_WorkingCreatedDate = createdDate.AddSeconds(1); }
    }

    /// <summary>
    /// Inverse of GetOplockBytesAsLong: eight big-endian bytes, e.g. 256 gives 00 00 00 00 00 00 01
    /// 00.
    /// </summary>
    protected Byte[] GetOplockAsByteArray(long oplock)
    {
      Byte[] bytes = BitConverter.GetBytes(oplock);

      if (BitConverter.IsLittleEndian)
      {
        Array.Reverse(bytes);
      }

      return bytes;
    }

    protected Byte[] GetTaskOpLockAsByteArray()
    {
      return GetOplockAsByteArray(ExportSettings.OpLockValue);
    }

    /// <summary>
    /// Formats the stored OpLock for query text: values up to Int32.MaxValue as decimal, larger
    /// ones as a 16-digit hex literal. Example: 100 gives "100" and 3000000000 gives
    /// "0x00000000B2D05E00".
    /// </summary>
    protected string GetTaskOpLockValueForQuery()
    {
      if (ExportSettings.OpLockValue <= Int32.MaxValue)
      {
        return ExportSettings.OpLockValue.ToString();
      }

      return "0x" + ExportSettings.OpLockValue.ToString("X16");
    }

    /// <summary>
    /// Key handed to the paging operation for each row; subclasses may override it.
    /// </summary>
    internal virtual object GetKey(object item)
    {
      return ((PersistentObject)item).PrimaryKey.Value;
    }

    #endregion Oplock Related Methods
    #region QuerySettings Methods

    /// <summary>
    /// Sets paging to CreateCount and a new S as the query owner, then adds each configured join
    /// with its right-table alias. The join type is translated case by case; a value not listed
    /// keeps the type the Join constructor set.
    /// </summary>
    internal virtual void AddJoins(PersistentObjectCollection collection)
    {
      collection.Query.AllowPaging = AllowPagingType.CreateCount;
      collection.Query.Owner = new S();

      foreach (var o in SdkQuerySettings.Joins)
      {
        var ssjoin = new Join(o.FromTable, o.ToTable, o.FromColumn, o.ToColumn);
        ssjoin.RightTableAlias = o.ToTableAlias;

        switch (o.JoinType)
        {
          case JoinTypeEnum.Inner:
            ssjoin.Type = JoinType.Inner;
            break;

          case JoinTypeEnum.OuterLeft:
            ssjoin.Type = JoinType.Left;
            break;

          case JoinTypeEnum.OuterRight:
            ssjoin.Type = JoinType.Left;
            break;

          case JoinTypeEnum.Outer:
            ssjoin.Type = JoinType.Right;
            break;
        }

        collection.Query.Joins.Add(ssjoin);
      }
    }

    /// <summary>
    /// For each join flagged DetectModifications, adds "&lt;alias or table&gt;.OpLock &gt; oplock"
    /// as a literal to the first clause: as its first entry when it is empty, otherwise as an OR
    /// sub-clause of its first entry. Example: a first entry X plus one flagged join aliased C
    /// gives X with an OR sub-clause "C.OpLock &gt; value". Only the first clause receives these
    /// tests.
    /// </summary>
    private void GetModifiedFiltersForCustomJoinedTables(WhereSettings whereSettings)
    {
      if (SdkQuerySettings.Joins.Count > 0)
      {
        var opLock = GetTaskOpLockValueForQuery();

        foreach (var o in SdkQuerySettings.Joins)
        {
          if (o.DetectModifications)
          {
            if (whereSettings.WhereClauses.Count == 0)
              whereSettings.WhereClauses.Add(new WhereClause());

            string tableOrAlias = !string.IsNullOrEmpty(o.ToTableAlias) ? o.ToTableAlias : o.ToTable;

            if (whereSettings.WhereClauses[0].Where.Count == 0)
            {
              var whereClause = new Where
              {
                FieldName = $"{tableOrAlias}.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLock
              };
              whereSettings.WhereClauses[0].Where.Add(whereClause);
            }
            else
            {
              var subwhere = new SubWhere()
              {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = $"{tableOrAlias}.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLock
              };
              whereSettings.WhereClauses[0].Where[0].SubClauses.Add(subwhere);
            }
          }
        }
      }
    }

    #endregion QuerySettings Methods

    #region Custom Fields

    /// <summary>
    /// Generic shortcut for the Type overload.
    /// </summary>
    protected void RegisterConnectObjectCustomFieldTables<WeltaFenObject>(
      params string[] associatedTables)
      where WeltaFenObject : BaseObject
    {
      RegisterConnectObjectCustomFieldTables(typeof(WeltaFenObject), associatedTables);
    }

    /// <summary>
    /// Records that the export type can carry custom columns from these tables. Ignored unless the
    /// type derives from BaseObject and custom columns are configured. Repeated calls append,
    /// duplicates included. The dictionary exists only during RunInternal, so call this from
    /// Initialise or from record processing.
    /// </summary>
    protected void RegisterConnectObjectCustomFieldTables(Type connectType, params string[] associatedTables)
    {
      if (connectType != null
          && connectType.IsSubclassOf(typeof(BaseObject))
          && SdkQuerySettings.Columns.Count > 0)
      {
        List<string> cachedTableNames = null;

        if (_customFieldTableObjectAssignment.ContainsKey(connectType)) { cachedTableNames = _customFieldTableObjectAssignment[connectType]; }
        else 
        {
          cachedTableNames = new List<string>();
          _customFieldTableObjectAssignment.Add(connectType, cachedTableNames);
        }

        cachedTableNames.AddRange(associatedTables);
      }
    }

    /// <summary>
    /// Resolves every configured custom column before paging starts. It parses each column into
    /// table and column, finds PersistentObject types mapped to that table, and records a matching
    /// MetaDataFieldAttribute property or metadata Field for each column, warning about any it
    /// cannot place. It then widens each export type's table list through the configured joins and
    /// registers still-unlisted tables with a type that lists them or is joined to them. Columns it
    /// cannot resolve are left out rather than failing the run.
    /// </summary>
    private void ProcessCustomFields()
    {
      //Identify the Sage 200 PersistentObject library from the process and cache the tables from the custom fields
      _persistentObjectAssembly = GetPersistentObjectAssembly();

      if (_persistentObjectAssembly != null)
      {
        //Identify the source table for each custom field
        HashSet<string> tableNames = new HashSet<string>();
        Dictionary<string, Tuple<string, string>> customFieldMapping = new Dictionary<string, Tuple<string, string>>();
        foreach (string customField in SdkQuerySettings.Columns)
        {
          string actualColumnName;
          string tableName;
          string alias;
          GetCustomFieldColumnAndTable(customField, out tableName, out actualColumnName, out alias);

          if (!string.IsNullOrWhiteSpace(tableName))
          {
            tableNames.Add(tableName);
            // A column string repeated in Columns makes Add throw, which ends the run through
            // RunInternal's catch.
            customFieldMapping.Add(customField, new Tuple<string, string>(tableName, actualColumnName));
          }
          else
          {
            Parent.Log.Warning($"Failed to identify the source table for custom column '{customField}', this field will not be present in the export. Ensure the table name is provided in the column definition e.g. [TableName].[ColumnName]");
          }
        }

        //Identify the correct constructor type for the custom field tables
        Dictionary<string, List<Type>> cachedConstructorTypeAssignment = GetPersistentObjectsForTables(_persistentObjectAssembly, tableNames);

        //Ensure all tables have a constructor relating to them, if there isn't any custom fields from the table can't be exported
        foreach (string table in tableNames)
        {
          // Columns whose table maps to no type are dropped here, so the next loop can index the
          // dictionary without a missing key.
          if (!cachedConstructorTypeAssignment.ContainsKey(table))
          {
            Parent.Log.Warning($"Failed to identify the PersistentObject for the table '{table}', all custom columns from this table will not be present in the export.");
            var customFieldMappingsToRemove = customFieldMapping.Where(a => { return a.Value.Item1 == table; }).ToList();
            foreach (var mapping in customFieldMappingsToRemove)
            {
              customFieldMapping.Remove(mapping.Key);
            }
          }
        }

        //Loop through each custom field finding the relationship between the field, the tables and the Sage 200 PersistentObjects
        foreach (var field in customFieldMapping)
        {
          //Try each PersistentObject against the table until we find a match
          bool foundProperty = false;
          // foundProperty is not reset between candidate types, so after the first hit each later
          // type can still add one matching property, and the metadata Field fallback is tried
          // only while nothing is found. GetCustomFieldValues later picks the property whose
          // declaring type fits the object.
          foreach (var constructorType in cachedConstructorTypeAssignment[field.Value.Item1])
          {
            //Find the properties in each type matching the custom field column
            System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> properties = constructorType.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy).Where
              (pi => pi.GetCustomAttributes(typeof(MetaDataFieldAttribute)).Count() > 0)
              .Where(pi => pi.Name.Equals(field.Value.Item2, StringComparison.CurrentCultureIgnoreCase)
                        || (pi.GetCustomAttributes(typeof(MetaDataFieldAttribute), true) != null &&
                            pi.GetCustomAttributes(typeof(MetaDataFieldAttribute))
                              .Where(a => !string.IsNullOrEmpty(((MetaDataFieldAttribute)a).ColumnName) && ((MetaDataFieldAttribute)a).ColumnName
                              .Equals(field.Value.Item2, StringComparison.CurrentCultureIgnoreCase)).Count() > 0)
                        );
            if (properties != null)
            {
              try
              {
                foreach (System.Reflection.PropertyInfo customFieldProperty in properties)
                {
                  if (!_customFieldToPropertyAssignment.ContainsKey(field.Key))
                  {
                    _customFieldToPropertyAssignment.Add(field.Key, new List<System.Reflection.PropertyInfo>() { customFieldProperty });
                  }
                  else
                  {
                    _customFieldToPropertyAssignment[field.Key].Add(customFieldProperty);
                  }
                  foundProperty = true;
                  break;
                }
              }
              catch { }
            }
            properties = null;

            //If the property is not a direct property of the PersistentObject it will be a field we can cache for later
            if (!foundProperty)
            {
              try
              {
                // The type needs a public parameterless constructor; any failure here is swallowed
                // and the column counts as not found for this type.
                Sage.ObjectStore.Field sageField = ((MetaDataObject)Activator.CreateInstance(constructorType)).Fields
                  .FirstOrDefault(f => { return f.ActualColumnName.Equals(field.Value.Item2, StringComparison.CurrentCultureIgnoreCase) || f.FriendlyName.Equals(field.Value.Item2, StringComparison.CurrentCultureIgnoreCase); });

                if (sageField != null)
                {
                  if (!_customFieldToPersistentObjectFieldsCollection.ContainsKey(field.Key))
                  {
                    Parent.Log.Debug($"Found {field.Key} in {constructorType.Name}");
                    _customFieldToPersistentObjectFieldsCollection.Add(field.Key, new Tuple<Type, string>(constructorType, sageField.ActualColumnName));
                  }
                  foundProperty = true;
                }
              }
              catch { }
            }
          }

          if (!foundProperty)
          {
            Parent.Log.Warning($"Failed to find the property '{field.Value.Item2}' in the PersistentObject for the table '{field.Value.Item1}'. This field will not be present in the export.");
          }
        }
      }
      else
      {
        Parent.Log.Warning($"Failed to load the Sage.Accounting.PersistentObjects library, the custom columns will not be exported.");
      }

      //Add the tables for the joins added by the workflow
      foreach (var join in SdkQuerySettings.Joins)
      {
        string fromTableName = join.FromTable.Replace("[", "").Replace("]", "");
        string toTableName = join.ToTable.Replace("[", "").Replace("]", "");

        foreach (var key in _customFieldTableObjectAssignment)
        {
          var fromMatchingTables = key.Value.Where(l => l.Equals(fromTableName));
          var toMatchingTables = key.Value.Where(l => l.Equals(toTableName));
          if (fromMatchingTables.Count() == 0 && toMatchingTables.Count() > 0)
          {
            _customFieldTableObjectAssignment[key.Key].Add(fromTableName);
          }
          else if (fromMatchingTables.Count() > 0 && toMatchingTables.Count() == 0)
          {
            _customFieldTableObjectAssignment[key.Key].Add(toTableName);
          }
        }
      }

      //Re-run through the tables not captured yet to check for any return PersistentObject types
      foreach (string customField in SdkQuerySettings.Columns)
      {
        string tableName;
        string actualColumnName;
        string alias;
        GetCustomFieldColumnAndTable(customField, out tableName, out actualColumnName, out alias);

        //If the length of matched tables against cached objects is zero then see if this is a return type PersistentObject
        //Else if the tableName is blank skip, this will have been reported to the user at the previous stage
        if (_customFieldTableObjectAssignment.Values.Where(l => l.Contains(tableName)).Count() == 0)
        {
          if (!string.IsNullOrWhiteSpace(tableName))
          {
            //Find the only type that has the source table in its list
            Type isolatedReturnType = null;
            // Takes a type whose list holds the table, ignoring case; with several, the last one
            // visited wins since only the inner loop breaks. Each list has duplicates removed in
            // place along the way.
            foreach (var key in _customFieldTableObjectAssignment)
            {
              Type typeKey = key.Key;

              var value = key.Value;
              value.RemoveDuplicates(delegate (string x, string y)
              {
                return (x.Equals(y, StringComparison.CurrentCultureIgnoreCase)) ? 0 : 1;
              });

              foreach (var valueArray in value)
              {
                if (valueArray.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
                {
                  isolatedReturnType = typeKey;
                  break;
                }
              }
            }

            //if no values are matching as is, try the to and from of the SDK queries against each individual table to cover for a table chain to a contact
            //this MUST match an existing target as well
            if (isolatedReturnType == null)
            {
              foreach (var key in _customFieldTableObjectAssignment)
              {
                Type typeKey = key.Key;

                var value = key.Value;
                value.RemoveDuplicates(delegate (string x, string y)
                {
                  return (x.Equals(y, StringComparison.CurrentCultureIgnoreCase)) ? 0 : 1;
                });

                foreach (var valueArray in value)
                {
                  foreach (var sdkJoin in SdkQuerySettings.Joins)
                  {
                    //Join columns are already checked for multiple inclusion when joining so no need to check for duplicates again
                    string joinFromTableName = sdkJoin.FromTable.Replace("[", "").Replace("]", "");
                    string joinToTableName = sdkJoin.ToTable.Replace("[", "").Replace("]", "");
                    string joinToTableAlias = sdkJoin.ToTableAlias != null
                      ? sdkJoin.ToTableAlias.Replace("[", "").Replace("]", "")
                      : string.Empty;

                    if((joinFromTableName.Equals(valueArray, StringComparison.CurrentCultureIgnoreCase)
                      && joinToTableName.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
                      || (joinToTableName.Equals(valueArray, StringComparison.CurrentCultureIgnoreCase)
                      && joinFromTableName.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
                      || (joinFromTableName.Equals(valueArray, StringComparison.CurrentCultureIgnoreCase)
                      && joinToTableAlias.Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
                      || (joinToTableAlias.Equals(valueArray, StringComparison.CurrentCultureIgnoreCase)
                      && joinFromTableName.Equals(tableName, StringComparison.CurrentCultureIgnoreCase)))
                    {
                      isolatedReturnType = typeKey;
                      break;
                    }
                  }

                  //break out of the loop once checked against the join to and from
                  if (isolatedReturnType != null) { break; }

                }
                //break out of this loop once checked as without a return value we wait until the outer loop finds against the custom field table
                if (isolatedReturnType != null) { break; }
              }
            }

            // Registering the table lets AddCustomFieldCollectionToConnectObject look for this
            // column on that type's records.
            if (isolatedReturnType != null)
            {
              RegisterConnectObjectCustomFieldTables(isolatedReturnType, tableName);
            }
          }
          else
          {
            Parent.Log.Warning($"Failed to identify the source table for custom column '{actualColumnName}', this field will not be present in the export. Ensure the table name is provided in the column definition e.g. [TableName].[ColumnName]");
          }
        }
      }
    }

    /// <summary>
    /// Looks only among assemblies referenced by this one, by exact name; a failed load is logged
    /// and null is returned, which disables custom columns for the run.
    /// </summary>
    private System.Reflection.Assembly GetPersistentObjectAssembly()
    {
      System.Reflection.AssemblyName[] assemblies = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
      System.Reflection.AssemblyName persistentObjectAssembly = null;

      foreach (System.Reflection.AssemblyName assembly in assemblies)
      {
        if (assembly.Name == "Sage.Accounting.PersistentObjects")
        {
          persistentObjectAssembly = assembly;
          break;
        }
      }

      if (persistentObjectAssembly != null)
      {
        try
        {
          return System.Reflection.Assembly.Load(persistentObjectAssembly);
        }
        catch (Exception ex)
        {
          Parent.Log.Error(ex);
        }
      }

      return null;
    }

    /// <summary>
    /// Splits "table.column AS alias", removing brackets from table and column. Example:
    /// "[Orders].[Ref] AS OrderRef" gives table Orders, column Ref and alias OrderRef, while "Ref"
    /// alone gives an empty table. Anything other than one or two dot-separated parts, such as
    /// "a.b.c", leaves table and column empty. The alias keeps any brackets.
    /// </summary>
    private void GetCustomFieldColumnAndTable(string customField, out string table, out string column, out string alias)
    {
      //Split the column field into its components
      table = string.Empty;
      column = string.Empty;
      alias = string.Empty;

      if (customField.Contains(" AS "))
      {
        int index = customField.IndexOf(" AS ");
        alias = customField.Substring(index + " AS ".Length);
        customField = customField.Substring(0, index);
      }

      var components = customField.Split('.');
      if (components.Length == 2)
      {
        //Handle the possibility that the user doesn't wrap the table and column components in []'s
        table = components[0];
        column = components[1];
      }
      else if (components.Length == 1)
      {
        column = components[0];
      }

      table = table.Replace("[", "").Replace("]", "");
      column = column.Replace("[", "").Replace("]", "");
    }

    /// <summary>
    /// Maps each requested table to concrete PersistentObject subclasses whose
    /// PersistentObjectAttribute TableName matches, ignoring case. Tables with no type are absent
    /// from the result, which ProcessCustomFields relies on. The assembly's types are scanned once
    /// per table.
    /// </summary>
    private Dictionary<string, List<Type>> GetPersistentObjectsForTables(System.Reflection.Assembly assembly, HashSet<string> tables)
    {
      Dictionary<string, List<Type>> tableObjectAssignment = new Dictionary<string, List<Type>>();
      System.Type baseType = typeof(PersistentObject);

      foreach (string table in tables)
      {
        IEnumerable<Type> classTypes = assembly.GetTypes()
          .Where(t => t.IsClass
              && !t.IsAbstract
              && t.IsSubclassOf(baseType)
              && t.GetCustomAttribute(typeof(PersistentObjectAttribute)) != null
              && ((PersistentObjectAttribute)t.GetCustomAttribute(typeof(PersistentObjectAttribute))).TableName.Equals(table, StringComparison.CurrentCultureIgnoreCase));

        if (classTypes != null)
        {
          foreach (Type classType in classTypes)
          {
            System.Attribute attribute = classType.GetCustomAttribute(typeof(PersistentObjectAttribute));
            if (attribute != null)
            {
              if (((PersistentObjectAttribute)attribute).TableName.Equals(table, StringComparison.CurrentCultureIgnoreCase))
              {
                if (tableObjectAssignment.ContainsKey(table))
                {
                  List<Type> cachedClassTypes = tableObjectAssignment[table];
                  if (!cachedClassTypes.Contains(classType)) { cachedClassTypes.Add(classType); }
                }
                else
                {
                  tableObjectAssignment.Add(table, new List<Type>() { classType });
                }
              }
            }
          }
        }
      }

      return tableObjectAssignment;
    }

    /// <summary>
    /// Adds configured custom column values from sageObject to connectObject. The outermost call
    /// marks itself top level through _currentPersistentObject and walks all of the record's
    /// columns. Nested calls, made by GetCustomFieldValues while following related objects, return
    /// as soon as one value is obtained. Columns already present by name, or whose table is not
    /// registered for the export type, are skipped. Requires _currentRecordCustomFields, so call it
    /// only from within ProcessRecord.
    /// </summary>
    protected void AddCustomFieldCollectionToConnectObject(PersistentObject sageObject, BaseObject connectObject)
    {
      bool isTopLevelPersistentObject = false;
      if(_currentPersistentObject == null) { _currentPersistentObject = sageObject; isTopLevelPersistentObject = true; }

      Type connectType = connectObject.GetType();
      if (_customFieldTableObjectAssignment.ContainsKey(connectType))
      {
        for (int i = 0; i < _currentRecordCustomFields.Count; i++)
        {
          string customField = _currentRecordCustomFields[i];
          //If we have a linked table with this custom field and we haven't already processed this 
          if ((_customFieldToPropertyAssignment.ContainsKey(customField)) || (_customFieldToPersistentObjectFieldsCollection.ContainsKey(customField)))
          {
            //Get the table, column and alias
            string table;
            string column;
            string alias;

            List<string> tableMatches = _customFieldTableObjectAssignment[connectType];
            GetCustomFieldColumnAndTable(customField, out table, out column, out alias);

            if (tableMatches.Contains(table))
            {
              bool valueFound = false;
              // The check is by column name, so a value already present under that name is not
              // fetched again.
              if (connectObject.CustomFields == null || !connectObject.CustomFields.Contains(column))
              {
                var customFields = GetCustomFieldValues(customField, table, column, alias, sageObject, connectObject, out valueFound);
                if (customFields != null && customFields.Count > 0) {
                  if(connectObject.CustomFields == null) { connectObject.CustomFields = new CustomFieldCollection();}
                  connectObject.CustomFields.AddRange(customFields); 
                }

                if (valueFound || ((connectObject.CustomFields != null && connectObject.CustomFields.Contains(column))))
                {
                  if (!isTopLevelPersistentObject) { return; }
                }
              }
            }
          }
        }
      }

      // Only the outermost call clears the marker, ready for the next record.
      if(isTopLevelPersistentObject) { _currentPersistentObject = null;}
    }

    /// <summary>
    /// Tries three sources in order: a mapped property declared on the object's type or a base
    /// type, then a mapped metadata Field on a matching type, then a related object or collection
    /// named after the table, recursing into each. Values found by recursion go straight onto
    /// connectObject, so the returned list holds only direct values. valueFound also turns true
    /// when only a navigation property was found.
    /// </summary>
    private List<CustomField> GetCustomFieldValues(string customField, string table, string column, string alias, PersistentObject sageObject, BaseObject connectObject, out bool valueFound)
    {
      List<CustomField> customFields = new List<CustomField>();
      valueFound = false;

      //Check for a direct assigned property of the PersistentObject instance
      if (_customFieldToPropertyAssignment.ContainsKey(customField))
      {
        List<System.Reflection.PropertyInfo> properties = _customFieldToPropertyAssignment[customField];
        if (properties != null)
        {
          foreach (var property in properties)
          {
            Type customFieldType = sageObject.GetType();
            if (property.DeclaringType == customFieldType || customFieldType.IsSubclassOf(property.DeclaringType))
            {
              customFields.Add(GetCustomFieldValue(property, sageObject, column, alias));
              valueFound = true;

              //Update the opLock to account for the possibility that the custom field is the only changed field on the record, i.e. the underlying table's opLock hasn't changed
              System.Reflection.PropertyInfo opLockProperty = customFieldType.GetProperty("OpLock");
              if (opLockProperty != null) { UpdateWorkingOpLock((Byte[])opLockProperty.GetValue(sageObject)); }
              break;
            }
          }
        }
      }

      //Check for properties under the MetaData Fields
      if (!valueFound && _customFieldToPersistentObjectFieldsCollection.ContainsKey(customField))
      {
        var persistentObjectTypeAndColumnName = _customFieldToPersistentObjectFieldsCollection[customField];
        Type customFieldType = sageObject.GetType();

        if (persistentObjectTypeAndColumnName.Item1.Equals(customFieldType) || customFieldType.IsSubclassOf(persistentObjectTypeAndColumnName.Item1))
        {
          Sage.ObjectStore.Field sageField = sageObject.Fields.FirstOrDefault(f => { return f.ActualColumnName.Equals(persistentObjectTypeAndColumnName.Item2, StringComparison.CurrentCultureIgnoreCase); });
          if (sageField != null)
          {
            customFields.Add(new CustomField(GetCustomFieldName(column, alias), GetFormattedValue(sageField.Value)));
            valueFound = true;
          }
        }
      }

      //If we haven't found the custom field yet then we are likely to need to return a related PersistentObject before we find the values, by definition this 
      //related PersistentObject should be a table linked to the main sageObject table
      //this shouldn't really occur on more than 2 levels deep
      if (!valueFound)
      {
        // At the depth limit the column is dropped from the working list, so later records skip
        // it; the current record's copy still holds it.
        if (_relatedRecordCustomFieldRecursionCounter > MAXIMUM_RELATED_RECORD_CUSTOM_FIELD_RECURSION)
        {
          Parent.Log.Warning($"The custom field {customField} could not be identified prior to the maximum related objects recursion counter being reached ({MAXIMUM_RELATED_RECORD_CUSTOM_FIELD_RECURSION}). This custom field will not appear in the export file.");
          _workingCustomFields.Remove(customField);
        }
        else
        {
          _relatedRecordCustomFieldRecursionCounter++;

          bool relatedObjectFound = true;
          var sageObjectCollection = GetPersistentObjectCollectionsForTable(_persistentObjectAssembly, sageObject, table, out relatedObjectFound);
          // A collection property is tried first; the single-object property is tried only when no
          // collection property is found.
          if (relatedObjectFound)
          {
            if (sageObjectCollection != null)
            {
              foreach (PersistentObject sageObjectFromCollection in sageObjectCollection)
              {
                AddCustomFieldCollectionToConnectObject(sageObjectFromCollection, connectObject);
              }
            }
          }
          else
          {
            var singleSageObject = GetPersistentObjectForTable(_persistentObjectAssembly, sageObject, table, out relatedObjectFound);
            if (relatedObjectFound)
            {
              if (singleSageObject != null)
              {
                AddCustomFieldCollectionToConnectObject(singleSageObject, connectObject);
              }
            }
          }
          valueFound = relatedObjectFound;

          // Restoring the depth gives sibling lookups the same allowance.
          _relatedRecordCustomFieldRecursionCounter--;
        }
      }


      return customFields;
    }

    /// <summary>
    /// Formats values for export: DateTime as yyyy-MM-ddTHH:mm:ss with no fraction or zone, byte
    /// arrays as upper-case hex without dashes (bytes 0A FF give "0AFF"), enums as their underlying
    /// number, PersistentObjects as their primary key, anything else through ToString. A null value
    /// throws at GetType, so callers must pass a value.
    /// </summary>
    private string GetFormattedValue(object valueAsObject)
    {
      Type propertyType = valueAsObject.GetType();

      //Special handling for date values and timestamp
      if (propertyType == typeof(DateTime))
      {
        return ((DateTime)(valueAsObject)).ToString("yyyy-MM-ddTHH:mm:ss");
      }
      else if (propertyType == typeof(Byte[]))
      {
        return BitConverter.ToString((Byte[])valueAsObject).Replace("-", "");
      }
      else if (propertyType.IsEnum)
      {
        return System.Convert.ChangeType(valueAsObject, System.Enum.GetUnderlyingType(propertyType)).ToString();
      }
      else if (valueAsObject is PersistentObject)
      {
        return ((PersistentObject)valueAsObject).PrimaryKey.Value.ToString();

      }
      else
      {
        return valueAsObject.ToString();
      }
    }

    /// <summary>
    /// The alias, when given, names the exported field; otherwise the column does.
    /// </summary>
    private string GetCustomFieldName(string column, string alias)
    {
      if (string.IsNullOrEmpty(alias) == true)
      {
        return column;
      }

      return alias;
    }

    private CustomField GetCustomFieldValue(System.Reflection.PropertyInfo customFieldProperty, PersistentObject sageObject, string column, string alias)
    {
      object propertyValue = customFieldProperty.GetValue(sageObject);
      string stringValue = GetFormattedValue(propertyValue);

      return new CustomField(GetCustomFieldName(column, alias), stringValue);
    }

    /// <summary>
    /// Finds a navigation property on the parent whose type is T or a subclass and whose
    /// MetaDataFieldAttribute FieldPropertyName starts with "_" plus the table name, ignoring case,
    /// so table Orders matches "_Orders...". The first match is cached per parent object and table.
    /// propertyFound is true only when the property's current value is non-null and a T.
    /// </summary>
    private T GetSageObjectForTable<T>(System.Reflection.Assembly assembly, PersistentObject sageParentObject, string childTable, out bool propertyFound)
    {
      T relatedSageObject = default(T);
      propertyFound = false;

      var fetchedValueTuple = Tuple.Create(sageParentObject, childTable);
      System.Reflection.PropertyInfo fetchedProperty = null;
      if (_persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName.ContainsKey(fetchedValueTuple)) { fetchedProperty = _persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName[fetchedValueTuple]; }
      else
      {
        IEnumerable<System.Reflection.PropertyInfo> singleProperties =
          sageParentObject.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy).
              Where(t => t.PropertyType == typeof(T) || t.PropertyType.IsSubclassOf(typeof(T)))
              .Where(t => t.GetCustomAttributes(typeof(MetaDataFieldAttribute))
                  .Where(a => ((MetaDataFieldAttribute)a).FieldPropertyName.StartsWith($"_{childTable}", StringComparison.CurrentCultureIgnoreCase)).Count() > 0);

        if (singleProperties != null && singleProperties.Count() > 0)
        {
          fetchedProperty = singleProperties.First();
          _persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName.Add(fetchedValueTuple, fetchedProperty);
        }
      }

      if (fetchedProperty != null)
      {
        object value = fetchedProperty.GetValue(sageParentObject);
        if (value != null && (value is T || value.GetType().IsSubclassOf(typeof(T))))
        {
          relatedSageObject = (T)value;
          propertyFound = true;
        }
        else
        {
          value = null;
        }
      }

      return relatedSageObject;
    }

    /// <summary>
    /// Single related-object form, tried by GetCustomFieldValues when no collection property is
    /// found.
    /// </summary>
    private PersistentObject GetPersistentObjectForTable(System.Reflection.Assembly assembly, PersistentObject sageParentObject, string childTable, out bool propertyFound)
    {
      return GetSageObjectForTable<PersistentObject>(assembly, sageParentObject, childTable, out propertyFound);
    }

    /// <summary>
    /// Collection form; each member is processed as its own object by the caller.
    /// </summary>
    private PersistentObjectCollection GetPersistentObjectCollectionsForTable(System.Reflection.Assembly assembly, PersistentObject sageParentObject, string childTable, out bool propertyFound)
    {
      return GetSageObjectForTable<PersistentObjectCollection>(assembly, sageParentObject, childTable, out propertyFound);
    }

    #endregion Custom Fields

    #region Common Object Methods

    /// <summary>
    /// Builds the customer's default contact from the account's main phone, fax and website, the
    /// first location whose type is named Main, which also supplies UniqueId and address, and the
    /// first contact holding a preferred Account role, which supplies names, email, mobile and all
    /// its roles. Without such a location or contact those parts stay unset. Only the contact-value
    /// and role reads raise the working OpLock.
    /// </summary>
    protected Contact ProcessDefaultAddress(PersistentCustomer customer, bool useSegmentedAddress)
    {
      var contact = new Contact
      {
        Company = customer.CustomerAccountName,

        Telephone = customer.MainTelephoneSubscriberNumber,
        TelephoneAreaCode = customer.MainTelephoneAreaCode,
        TelephoneCountryCode = customer.MainTelephoneCountryCode,
        Fax = customer.MainFaxSubscriberNumber,
        FaxAreaCode = customer.MainFaxAreaCode,
        FaxCountryCode = customer.MainFaxCountryCode,
        Website = customer.MainWebsite
      };

      foreach (PersistentSLCustomerLocation location in customer.SLCustomerLocations)
      {
        if (location.SYSTraderLocationType.Name == "Main")
        {
          contact.UniqueId = location.PrimaryKey.DbValue.ToString();
          ProcessSLCustomerLocation(location, contact, useSegmentedAddress);
          break;
        }
      }

      // Lets the outer loop stop once the inner loop has taken a contact.
      bool foundDefaultContact = false;
      foreach (PersistentSLCustomerContact slContact in customer.SLCustomerContacts)
      {
        foreach (PersistentSLCustomerContactRole role in slContact.SLCustomerContactRoles)
        {
          if (role.SYSTraderContactRole.Role == "Account" && role.IsPreferredContactForRole)
          {
            contact.FullName = slContact.ContactName;
            contact.Title = slContact.Salutation.Description;
            contact.Forename = slContact.FirstName;
            contact.Middlename = slContact.MiddleName;
            contact.Surname = slContact.LastName;

            var email = GetDefaultContactValue(slContact, 2);
            var mobile = GetDefaultContactValue(slContact, 5);

            contact.Mobile = mobile?.ContactValueSubscriberNumber;
            contact.MobileAreaCode = mobile?.ContactValueAreaCode;
            contact.MobileCountryCode = mobile?.ContactValueCountryCode;
            contact.Email = email?.ContactValue;

            foreach (PersistentSLCustomerContactRole contactRole in slContact.SLCustomerContactRoles)
            {
              contact.Roles.Add(ProcessContactRole(contactRole));
            }

            foundDefaultContact = true;
            break;
          }
        }

        if (foundDefaultContact) { break; }
      }

      return contact;
    }

    /// <summary>
    /// Builds one export contact from a customer contact: its preferred contact values, its own
    /// location, its roles and its custom fields. Each child row read raises the working OpLock, as
    /// does the contact itself.
    /// </summary>
    protected Contact ProcessContact(PersistentCustomer customer, PersistentSLCustomerContact contact, bool useSegmentedAddress)
    {
      var phone = GetDefaultContactValue(contact, 0);
      var fax = GetDefaultContactValue(contact, 1);
      var email = GetDefaultContactValue(contact, 2);
      var website = GetDefaultContactValue(contact, 3);
      var mobile = GetDefaultContactValue(contact, 5);

      var location = contact.SLCustomerLocation;

      var connectContact = new Contact
      {
        UniqueId = contact.PrimaryKey.DbValue.ToString(),
        Company = customer.CustomerAccountName,
        FullName = contact.ContactName,
        Title = contact.Salutation.Description,
        Forename = contact.FirstName,
        Middlename = contact.MiddleName,
        Surname = contact.LastName,

        Telephone = phone?.ContactValueSubscriberNumber,
        TelephoneAreaCode = phone?.ContactValueAreaCode,
        TelephoneCountryCode = phone?.ContactValueCountryCode,

        Fax = fax?.ContactValueSubscriberNumber,
        FaxAreaCode = fax?.ContactValueAreaCode,
        FaxCountryCode = fax?.ContactValueCountryCode,

        Mobile = mobile?.ContactValueSubscriberNumber,
        MobileAreaCode = mobile?.ContactValueAreaCode,
        MobileCountryCode = mobile?.ContactValueCountryCode,

        Email = email?.ContactValue,
        Website = website?.ContactValue,
      };

      connectContact.SetCompany(customer.CustomerAccountName, contact.ContactName);
      // Runs after UniqueId is set, because the external id lookup needs it.
      this.ReadExternalIdFromTruth(ref connectContact);

      ProcessSLCustomerLocation(location, connectContact, useSegmentedAddress);

      UpdateWorkingOpLock(contact.OpLock);

      foreach (PersistentSLCustomerContactRole role in contact.SLCustomerContactRoles)
      {
        connectContact.Roles.Add(ProcessContactRole(role));
      }

      // Depends on the per-record state set by Process, so this method is usable only from
      // ProcessRecord.
      this.AddCustomFieldCollectionToConnectObject(contact, connectContact);

      return connectContact;
    }

    /// <summary>
    /// Leaves the contact unchanged when either argument is null; town, county and country are
    /// copied only for segmented addresses.
    /// </summary>
    protected void ProcessSLCustomerLocation(PersistentSLCustomerLocation selectedLocation,
      Contact contact, bool useSegmentedAddress)
    {
      if (selectedLocation != null && contact != null)
      {
        contact.Address1 = selectedLocation.AddressLine1;
        contact.Address2 = selectedLocation.AddressLine2;
        contact.Address3 = selectedLocation.AddressLine3;
        contact.Address4 = selectedLocation.AddressLine4;

        contact.Postcode = selectedLocation.PostCode;

        if (useSegmentedAddress)
        {
          contact.Town = selectedLocation.City;
          contact.County = selectedLocation.County;
          contact.CountryName = selectedLocation.AddressCountry.Name;
          contact.Country = selectedLocation.AddressCountry.Code;
        }
      }
    }

    /// <summary>
    /// Maps a contact role and raises the working OpLock from it.
    /// </summary>
    protected Role ProcessContactRole(PersistentSLCustomerContactRole role)
    {
      UpdateWorkingOpLock(role.OpLock);
      return new Role()
      {
        UniqueId = role.SYSTraderContactRoleDbKey.ToString(),
        Name = role.SYSTraderContactRole.Role,
        IsPreferred = role.IsPreferredContactForRole
      };
    }

    /// <summary>
    /// Returns the contact's first preferred value of the given type, or null when there is none,
    /// raising the working OpLock when one is found.
    /// </summary>
    protected PersistentSLCustomerContactValue GetDefaultContactValue(PersistentSLCustomerContact contact,
      int contactTypeId)
    {
      var filters = new List<Filter>
      {
        new Filter("SYSContactTypeDbKey", contactTypeId),
        new Filter("IsPreferredValue", 1)
      };

      var contactValue = GeneralHelper.ApplyFilters(() => new PersistentSLCustomerContactValues(),
        contact.SLCustomerContactValues, filters).First;
      if (contactValue != null)
        UpdateWorkingOpLock(contactValue.OpLock);
      return contactValue;
    }

    /// <summary>
    /// Opens its own connection and fetches one record from GetCollection sorted on OpLock,
    /// returning that record's OpLock as a number. It uses none of the RunInternal state; any
    /// failure, a missing connection or an empty table gives null.
    /// </summary>
    public long? GetHighestOplockValueFromSage()
    {
      try
      {
        if (ConnectionPointer != null)
        {
          using (var connectionService = new ConnectionService())
          {
            var connection = ConnectionPointer.GetConnection(connectionService);
            var log = RunTime.ActiveWorkflow.Log ?? new NullLog();

            if (connection != null && connection.Connect(PersistentConnectionService.Instance, log))
            {
              using (var collection = GetCollection())
              {
                if (collection.Query == null) { collection.Query = new Query(collection.Owner); }

                var sort = new Sort("OpLock", false);
                collection.Query.Sorts.Add(sort);
                collection.Query.Max = 1;

                collection.Find();
                if (collection.First != null)
                {
                  // OpLock is read from the metadata Fields by name and converted the same way as
                  // the stored value.
                  var oplockBytes = (byte[])collection.First.Fields["OpLock"].Value;
                  return GetOplockBytesAsLong(oplockBytes);
                }
              }
            }
          }
        }
      }
      catch { }

      return null;
    }

    #endregion Common Object Methods
    #region Caching

    /// <summary>
    /// Returns a record by id from a caller-owned cache, calling getRecord only on a miss. The
    /// cache is created on first use and registered so that RunInternal clears it at the end of the
    /// run. Null results are cached too. Example: two calls for id "A" call getRecord once.
    /// </summary>
    protected object GetRecord(ref Dictionary<string, object> recordCache, string recordId, Func<object> getRecord)
    {
      if (!UseCaching)
        return getRecord();

      if (_recordCaches == null)
        _recordCaches = new List<Dictionary<string, object>>();

      if (recordCache == null)
        recordCache = new Dictionary<string, object>();

      if (!_recordCaches.Contains(recordCache))
        _recordCaches.Add(recordCache);

      if (recordCache.ContainsKey(recordId))
        return recordCache[recordId];

      var record = getRecord();
      recordCache.Add(recordId, record);
      return record;
    }
    #endregion Caching
  }
}
