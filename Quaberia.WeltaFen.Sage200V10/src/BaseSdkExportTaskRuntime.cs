/*
 * Exports Sage 200 persistent objects of type S as XML-serialized Z records, paging through source
 * rows by primary key. Run copies settings from a task object into this runtime. RunInternal opens
 * the output writer, connects, builds filters for modified or new rows plus custom joins and where
 * conditions, and hands the collection to a large-data-set operation that calls Process for each
 * row. Process re-reads the row, lets the subclass build a Z, and serializes it, retrying with
 * configured byte sequences stripped if that fails. Helpers raise a working OpLock and created
 * date while records are built; both go back to ExportSettings only when the run isn't cancelled.
 */
using Sage.Accounting;
using Sage.Accounting.PersistentObjects;
using Sage.Common.Data;
using Sage.Common.DataAccess;
using Sage.Common.EnumerableOperations;
using Sage.ObjectStore;
using Sage.ObjectStore.Builder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage200V10.Helpers;
using WeltaFen.Sage200V10.Objects;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using System.IO;

namespace WeltaFen.Sage200V10
{
  /// <summary>
  /// S is the Sage row type; its parameterless constructor supplies the query owner in AddJoins. Z
  /// is the record type handed to XmlSerializer.
  /// </summary>
  public abstract class BaseSdkExportTaskRuntime<S, Z> : BaseSage200TaskRuntime, IBaseSdkExportTask
    where S : PersistentObject, new()
    where Z : BaseObject
  {
    #region Fields
    /// <summary>
    /// Writer for the whole output file. It is assigned inside RunInternal's using block, and
    /// SerializeRecord writes each finished record into it, so it is only usable while a run is in
    /// progress.
    /// </summary>
    private System.Xml.XmlWriter m_XmlWriter = null;
    /// <summary>
    /// Created after a successful connect and set back to null in RunInternal's finally.
    /// SerializeRecord uses it for the trial serializations, for deserializing cleansed bytes, and
    /// for the final write.
    /// </summary>
    private XmlSerializer m_XmlSerializer = null;
    /// <summary>
    /// Used as the denominator of the per-page progress percentage. It is a float so that m_Count /
    /// m_Total divides in floating point rather than truncating to 0.
    /// </summary>
    private float m_Total = 0;
    /// <summary>
    /// Page number shown in the "Processing page" log line. It starts at 1 and advances when
    /// m_Count wraps.
    /// </summary>
    private int m_CurrentPage = 1;
    private int m_Count = 0;

    /// <summary>
    /// Backing field, so that assigning the property can link the settings back to this runtime.
    /// </summary>
    private SdkExportSettings _exportSettings;
    /// <summary>
    /// Highest OpLock seen during the current run. It starts from ExportSettings.OpLockValue and
    /// only grows, through UpdateWorkingOpLock. It is copied to ExportSettings.OpLock only on a run
    /// that isn't cancelled.
    /// </summary>
    private long m_WorkingOpLock;
    /// <summary>
    /// Latest created date seen during the run, stored one second ahead by
    /// UpdateWorkingCreatedDate. It is written back to ExportSettings.DateTimeCreated under the
    /// same condition as m_WorkingOpLock.
    /// </summary>
    private DateTime m_WorkingCreatedDate;
    #endregion Fields
    #region Properties
    /// <inheritdoc/>
    public QuaberiaObject OutputFile { get; set; } = new QuaberiaObject();

    /// <inheritdoc/>
    public SdkExportSettings ExportSettings
    {
      get
      {
        return _exportSettings;
      }
      set
      {
        _exportSettings = value;
        // A null assignment just clears the field. A non-null one also tells the settings object
        // that this runtime is its parent.
        if( _exportSettings != null )
        {
          _exportSettings.SetParentSdkExportTask( this );
        }
      }
    }

    /// <inheritdoc/>
    public QuerySettings<Sage200SdkJoin> SdkQuerySettings { get; set; } = new QuerySettings<Sage200SdkJoin>();

    /// <summary>
    /// Each string is converted with RunTime.DefaultEncoding into a byte pattern. The patterns are
    /// stripped from a record's XML only after its checked serialization throws.
    /// </summary>
    public List<string> CleanseCharacters { get; set; } = new List<string>();
    #endregion Properties

    #region Override Methods
    /// <summary>
    /// Adapter from a task object to this runtime. It copies the six configuration properties in,
    /// runs the export, and copies the result code and the three counters back. If anything outside
    /// RunInternal throws, the error is logged, this runtime's LastResult becomes Fail, and an
    /// empty object is returned; in that case nothing is copied back to the task.
    /// </summary>
    internal QuaberiaObject Run<T>(
      T task,
      IProgress progress,
      ILog log,
      QuaberiaObject input )
      where T : BaseSdkExportTask
    {
      try
      {
        this.CleanseCharacters = task.CleanseCharacters;
        this.ConnectionPointer = task.ConnectionPointer;
        // This goes through the ExportSettings setter, so the task's settings object is
        // re-parented to this runtime for the run.
        this.ExportSettings = task.ExportSettings;
        this.OutputFile = task.OutputFile;
        this.Parent = task.Parent;
        this.SdkQuerySettings = task.SdkQuerySettings;

        QuaberiaObject result = this.RunInternal(
          progress,
          log,
          input );

        // Copies run results back. RunInternal catches its own exceptions, so this normally runs
        // even for failed exports.
        task.LastResult = this.LastResult;
        task.InCount = this.InCount;
        task.OutCount = this.OutCount;
        task.ErrorCount = this.ErrorCount;
        return result;
      }
      catch( Exception e )
      {
        log.Error( e );
        this.LastResult = ResultCode.Fail;
        return new QuaberiaObject();
      }
    }

    /// <inheritdoc/>
    internal QuaberiaObject RunInternal(
      IProgress progress,
      ILog log,
      QuaberiaObject input )
    {
      // Default result is an empty file value. It is replaced with the output file only when the
      // export completes without cancellation.
      QuaberiaObject result = new QuaberiaObject(
        QuaberiaObjectType.FileValue );

      progress.Update( 0 );

      // Snapshot of the stored watermarks. Processing raises these working copies, and the
      // settings see them only at the success branch further down, so a failed or cancelled run
      // leaves the stored values untouched.
      this.m_WorkingOpLock = this.ExportSettings.OpLockValue;
      this.m_WorkingCreatedDate = this.ExportSettings.DateTimeCreated;
      this.m_Count = 0; // Record counter that resets every page, is used to determine when to advance to the next page
      this.m_Total = 0f; // Max number of records per page
      // Fresh reflection maps for each run. The finally block drops them again, so
      // RegisterConnectObjectCustomFieldTables and the custom-field lookups only work between here
      // and the end of the run.
      this._customFieldTableObjectAssignment = new Dictionary<Type, List<string>>();
      this._customFieldToPropertyAssignment = new Dictionary<string, List<PropertyInfo>>();
      this._customFieldToPersistentObjectFieldsCollection = new Dictionary<string, Tuple<Type, string>>();
      this._persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName = new Dictionary<Tuple<PersistentObject, string>, PropertyInfo>();

      try
      {
        // Create the character cleanse collection
        this._byteSignaturesToRemove = new List<byte[]>();
        // The writer below uses the same encoding, so each pattern has the same bytes as the
        // character would have in serialized output.
        foreach( string characterToCleanse in this.CleanseCharacters )
        {
          this._byteSignaturesToRemove.Add( RunTime.DefaultEncoding.GetBytes( characterToCleanse ) );
        }

        //Create XML file
        var xmlSettings = new XmlWriterSettings
        {
          Indent = true,
          Encoding = RunTime.DefaultEncoding,
          CloseOutput = true,
          CheckCharacters = false
        };

        // The writer has CloseOutput set, so disposing it also closes the file stream.
        // CheckCharacters is off here, so characters that fail XML validation are not rejected by
        // the main writer itself; SerializeRecord does that check on a separate stream first.
        using( var xmlFile = this.OutputFile.OpenWrite( "Output File" ) )
        using( this.m_XmlWriter = System.Xml.XmlWriter.Create( xmlFile, xmlSettings ) )
        {
          // Root element with the xsi and xsd namespace prefixes declared. A child named by
          // GetElementName follows and holds every record. WriteEndDocument closes both elements.
          this.m_XmlWriter.WriteStartElement( "Company" );

          this.m_XmlWriter.WriteAttributeString(
            "xmlns",
            "xsi",
            null,
            "http://www.w3.org/2001/XMLSchema-instance" );

          this.m_XmlWriter.WriteAttributeString(
            "xmlns",
            "xsd",
            null,
            "http://www.w3.org/2001/XMLSchema" );

          this.m_XmlWriter.WriteStartElement(
            this.GetElementName() );

          // Connect
          if( this.Connect() )
          {
            WhereSettings whereSettings = new WhereSettings();

            // Must come before ProcessCustomFields: Initialise is where subclasses register their
            // custom-field tables, and ProcessCustomFields reads those registrations.
            this.BaseSdkExportInitialise();
            this.ProcessCustomFields();

            // Create Serializer
            this.m_XmlSerializer = new System.Xml.Serialization.XmlSerializer( typeof( Z ) );

            /*
             * Sage does not allow you to return records based no None PK fields
             * via the IncludeNull parameter as this causes the server to run
             * out of memory. So we have to run it off the row ID which we also
             * use for paging. Grr.
             */
            DbKey dbKey = DbKey.Null;
            // Rows are selected by key above the null key. The same filter is given to the paging
            // operation further down, so it serves both for selecting rows and for paging.
            Filter keyNullFilter = new Filter( this.GetKeyFilterProperty(), FilterOperator.GreaterThan, dbKey );

            // Two collections are taken from GetCollection. The first is the paged query. The
            // second is reused by Process to re-fetch one row at a time with every column. Both
            // are disposed when this block ends.
            using( PersistentObjectCollection collection = this._largeDataSetEnumerablePersistentObjects = this.GetCollection() )
            using( this._processPersistentObjects = this.GetCollection() )
            {
              collection.Timeout = this.ExportSettings.Timeout;
              this._processPersistentObjects.Timeout = this.ExportSettings.Timeout;

              // Any other export type adds no filters here, so only the key filter and any custom
              // where conditions restrict the rows.
              switch( this.ExportSettings.ExportType )
              {
                case ExportTypeEnum.Modified:
                  whereSettings.WhereClauses.AddRange( this.GetModifiedFilters( collection ) );
                  // In a modified export, joined tables marked DetectModifications also add
                  // "OpLock greater than" conditions, OR'd into the first clause.
                  GetModifiedFiltersForCustomJoinedTables( whereSettings );
                  log.Info( "Exporting modified " + typeof( Z ).GetPluralFriendlyName() + " where OpLock > " + this.GetTaskOpLockValueForQuery() );
                  break;

                case ExportTypeEnum.New:
                  whereSettings.WhereClauses.AddRange( this.GetNewFilters( collection ) );
                  log.Info( $"Exporting new {typeof( Z ).GetPluralFriendlyName()} created since {this.ExportSettings.DateTimeCreated}" );
                  break;
              }

              this.AddJoins( collection );
              this._joins = collection.Joins;

              // Custom conditions are appended to every clause. If there is no clause yet, an
              // empty one is created so the conditions still apply. For example, two clauses from
              // GetModifiedFilters would each receive all the custom conditions.
              if( this.SdkQuerySettings.Where.Count > 0 )
              {
                if( whereSettings.WhereClauses.Count == 0 )
                {
                  whereSettings.WhereClauses.Add( new WhereClause() );
                }

                foreach( var whereClause in whereSettings.WhereClauses )
                {
                  whereClause.Where.AddRange( this.SdkQuerySettings.Where );
                }
              }

              // Generated after AddJoins, so the filter text can refer to joined tables and
              // aliases.
              collection.Query.FilterText = whereSettings.GenerateQuery();

              // Iterate over all the documents with Unique Keys
              this.InCount = 0;
              this.m_Total = 0;
              this.m_CurrentPage = 1;
              // Progress is reported per page. With a page size of 500, m_Count 250 reports 50%.
              this.m_Total = this.ExportSettings.PageSize;

              collection.Query.Filters.Add( keyNullFilter );

              // The key column is added to the selected columns, so the paged rows carry the
              // primary key that GetKey and Process read.
              collection.Query.Columns.Add( new Sage.ObjectStore.Column( this.GetKeyFilterProperty(), AggregateFunction.None, true ) );

              // Writes the query details only when both task-level and global debug logging are
              // on.
              if( log.TaskDebugLoggingEnabled && log.GlobalDebugLoggingEnabled )
              {
                this.LogCustomQuery( collection.Query );
              }

              //Get small bits of information before querying documents
              this._workingCustomFields = new List<string>();
              // Per-run copy of the requested columns. GetCustomFieldValues removes a column from
              // this list when it hits the recursion limit, which drops the column for later
              // records without changing the settings.
              if( (this.SdkQuerySettings.Columns != null) && (this.SdkQuerySettings.Columns.Count > 0) )
              {
                this._workingCustomFields.AddRange( this.SdkQuerySettings.Columns );
              }

              // Arguments: the query, the paging filter, the key selector, the page size, and the
              // per-row callback. Evaluate walks every page. Process can stop it early by setting
              // Cancel on _operation.
              this._operation = LargeDataSetEnumerableOperation.Op(
              collection,
              keyNullFilter,
              this.GetKey,
              this.ExportSettings.PageSize,
              this.Process );

              this._operation.Evaluate();

              // The watermarks advance only on an uncancelled run, so a cancelled run leaves the
              // previous OpLock and created date for the next export to start from.
              if( !progress.Cancelled )
              {
                this.ExportSettings.OpLock = this.m_WorkingOpLock;
                this.ExportSettings.DateTimeCreated = this.m_WorkingCreatedDate;
                result = this.OutputFile.ToTaskReturnFile();
                this.LastResult = ResultCode.Success;
              }
              else
              {
                this.LastResult = ResultCode.Cancelled;
              }
            }
          }
          else
          {
            this.LastResult = ResultCode.Fail;
          }

          // Closes every open element. It runs after either connect outcome, but not when an
          // exception jumps straight to the catch.
          m_XmlWriter.WriteEndDocument();
        }
      }
      catch( Exception e )
      {
        this.LastResult = ResultCode.Fail;
        log.Error( e );
      }
      finally
      {
        // Releases per-run state. Every record cache is emptied and dropped, so cached Sage
        // objects are not carried into the next run.
        if( this.m_XmlSerializer != null )
        {
          this.m_XmlSerializer = null;
        }
        _customFieldTableObjectAssignment = null;
        _customFieldToPropertyAssignment = null;
        this._persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName = null;
        this._persistentObjectAssembly = null;
        this._joins = null;
        if( this._recordCaches != null )
        {
          foreach( var recordCache in this._recordCaches )
          {
            recordCache.Clear();
          }
          this._recordCaches.Clear();
          this._recordCaches = null;
        }
      }

      return result;
    }

    /// <summary>
    /// Writes up to three debug messages. The column list comes from the keys of
    /// _customFieldToPropertyAssignment, so columns resolved only through the field fallback are
    /// not listed. The join list comes from the query's own joins and shows only each join's first
    /// key pair. The filter message shows the final generated text, including the modified or new
    /// filters.
    /// </summary>
    public void LogCustomQuery( Query query )
    {
      // log custom columns
      if( this.SdkQuerySettings.Columns.Count > 0 )
      {
        StringBuilder sb = new StringBuilder( "Selecting custom columns: " );

        bool isFirstColumn = true;
        foreach( string column in this._customFieldToPropertyAssignment.Keys )
        {
          if( !isFirstColumn )
            sb.Append( ", " );

          sb.Append( column );
          isFirstColumn = false;
        }
        this.Parent.Log.Debug( sb.ToString(), LogLevelEnum.Task );
      }

      if( this.SdkQuerySettings.Joins.Count > 0 )
      {
        // log joins
        StringBuilder sb = new StringBuilder( "Joining custom tables: " );
        // Joins are separated by line breaks. A join with no keys adds nothing except the
        // separator.
        for( int i = 0; i < this._joins.Count; i++ )
        {
          if( i > 0 )
            sb.AppendLine();

          Sage.ObjectStore.Join join = this._joins[i];
          if( join.Keys.Count > 0 )
          {
            string type;
            // Left and Right get fixed names. Any other type uses its upper-cased enum name, so
            // Inner prints as "INNER".
            switch( join.Type )
            {
              case JoinType.Left:
                type = "LEFT";
                break;
              case JoinType.Right:
                type = "RIGHT";
                break;
              default:
                type = join.Type.ToString().ToUpper();
                break;
            }
            // Produces text such as "LEFT JOIN B ON B.Id = A.BId".
            sb.AppendFormat( "{0} JOIN {1} ON {1}.{2} = {3}.{4}",
              type,
              join.RightTable,
              join.Keys[0].RightColumn,
              join.LeftTable,
              join.Keys[0].LeftColumn );
          }
        }
        this.Parent.Log.Debug( sb.ToString(), LogLevelEnum.Task );
      }

      // log custom filter clause
      if( this.SdkQuerySettings.Where.Count > 0 )
      {
        this.Parent.Log.Debug( $"Running custom query: WHERE {query.FilterText}", LogLevelEnum.Task );
      }
    }

    /// <summary>
    /// The OpLock byte and query forms are cached before Initialise runs, so subclasses can use
    /// _oplockBytes and _oplockQuery from within Initialise and afterwards.
    /// </summary>
    private void BaseSdkExportInitialise()
    {
      this._oplockBytes = this.GetTaskOpLockAsByteArray();
      this._oplockQuery = this.GetTaskOpLockValueForQuery();

      this.Initialise();
    }

    /// <summary>
    /// This function is called once during the intialisation routine.
    /// </summary>
    protected virtual void Initialise()
    {
    }

    /// <summary>
    /// Per-row callback for the paging operation. It re-fetches the row by key, builds and
    /// serializes the record, and updates progress. It always returns default(Z), because the
    /// output goes to the XML writer rather than back to the operation.
    /// </summary>
    private Z Process( object item )
    {
      if( !this.Parent.Progress.Cancelled )
      {
        // Find the record using the custom field query, as the passed in record will not contain the custom fields
        if( this._processPersistentObjects.Query == null )
        {
          // The re-query collection may come back without a query. One is then created for its
          // owner type so filters can be attached.
          this._processPersistentObjects.Query = new Query( this._processPersistentObjects.Owner );
        }
        this._processPersistentObjects.Query.Filters.Clear();
        // Only this equality filter stays on the re-query, so First is the single row that matches
        // the key.
        this._processPersistentObjects.Query.Filters.Add( new Filter( GetKeyFilterProperty(), FilterOperator.Equal, ( (PersistentObject)item ).PrimaryKey.Value.ToString() ) );
        this._processPersistentObjects.Find();

        // Per-record custom-field state. The recursion depth restarts at 0, and the list of fields
        // still to resolve is copied from the run's working list.
        this._relatedRecordCustomFieldRecursionCounter = 0;
        this._currentRecordCustomFields = new List<string>();
        if( (_workingCustomFields != null) && (_workingCustomFields.Count > 0) )
        {
          this._currentRecordCustomFields.AddRange( _workingCustomFields );
        }

        // A null from ProcessRecord skips serialization and is not counted in InCount.
        Z record = this.ProcessRecord( (S)this._processPersistentObjects.First );
        this.ReadExternalIdFromTruth( ref record );

        _currentRecordCustomFields.Clear();
        _currentRecordCustomFields = null;

        if( record != null )
        {
          this.SerializeRecord( record );
          // InCount counts every record passed to SerializeRecord, so it equals OutCount plus
          // ErrorCount.
          ++this.InCount;
        }

        if( this.m_Count == 0 )
        {
          this.Parent.Log.Info( $"Processing page {this.m_CurrentPage}" );
        }
        // Percentage uses m_Count before the increment. With a page size of 4, successive calls
        // report 0, 25, 50, 75 and 100.
        this.Parent.Progress.Update( Convert.ToInt32( this.m_Count++ / this.m_Total * 100f ) );

        // The counter resets only once it passes the page size. With a page size of 4 it reaches 5
        // on the fifth call and wraps, so each logged page spans five calls.
        if( this.m_Count > this.ExportSettings.PageSize )
        {
          this.m_Count = 0;
          this.m_CurrentPage++;
        }
      }
      else
      {
        // Cancellation is observed per row. The current row is skipped, and the operation is told
        // to stop.
        this._operation.Cancel = true;
      }

      return default(Z);
    }

    /// <summary>
    /// Fills Id from the external-id store only when the record exists, has no Id, and has a
    /// UniqueId. The lookup uses the record, its UniqueId and the parent task id. Inside this
    /// method the type parameter named Type hides System.Type.
    /// </summary>
    protected void ReadExternalIdFromTruth<Type>( ref Type record )
        where Type : BaseObject
    {
      if( (record != null) && string.IsNullOrEmpty( record.Id ) && (!string.IsNullOrEmpty( record.UniqueId )) )
      {
        record.Id = RunTime.Truth.GetExternalId( record, record.UniqueId, this.Parent.Id );
      }
    }

    /// <summary>
    /// Serializes once into a throwaway stream with character checking on, so an invalid character
    /// throws before anything reaches the main file. If that fails and cleanse patterns exist, the
    /// record is re-serialized unchecked, the patterns are stripped from the bytes, the result is
    /// deserialized into a new record, and that record is serialized again with checking. Only then
    /// is it written to the main file. Any failure is reported through ProcessSerializeError and
    /// counted in ErrorCount.
    /// </summary>
    private void SerializeRecord( Z record )
    {
      MemoryStream ms = null;
      XmlWriter xmlWriter = null;

      try
      {
        ms = new MemoryStream();
        xmlWriter = XmlWriter.Create( ms, new XmlWriterSettings
        {
          CloseOutput = true,
          Indent = true,
          Encoding = RunTime.DefaultEncoding
        } );

        try
        {
          this.m_XmlSerializer.Serialize( xmlWriter, record );
        }
        catch( Exception ex )
        {
          // With no cleanse patterns configured, the original exception goes to the outer catch,
          // and the record is counted as an error.
          if( this._byteSignaturesToRemove.Count > 0 )
          {
            // clear and reset
            if( xmlWriter != null )
            {
              xmlWriter.Close();
              xmlWriter = null;
            }

            if( ms != null )
            {
              ms.Close();
              ms = null;
            }

            ms = new MemoryStream();
            // Unchecked settings let the offending characters be written so that their bytes can
            // be found and removed.
            xmlWriter = XmlWriter.Create( ms, new XmlWriterSettings
            {
              CloseOutput = true,
              Indent = true,
              Encoding = RunTime.DefaultEncoding,
              CheckCharacters = false
            } );

            this.m_XmlSerializer.Serialize( xmlWriter, record );

            // Copied into a list so that matches can be cut out with RemoveRange.
            System.Collections.Generic.List<byte> xmlMsByteArray = new System.Collections.Generic.List<byte>( ms.ToArray() );
            int xmlMsByteArrayLength = xmlMsByteArray.Count;

            // clean up memory streams
            if( xmlWriter != null )
            {
              xmlWriter.Close();
              xmlWriter = null;
            }

            if( ms != null )
            {
              ms.Close();
              ms = null;
            }

            // strip the characters
            for( int i = 0; i < xmlMsByteArrayLength; i++ )
            {
              foreach( byte[] byteSignature in this._byteSignaturesToRemove )
              {
                if( i < ( xmlMsByteArrayLength - byteSignature.Length ) )
                {
                  bool inconsistency = true;
                  for( int j = 0; j < byteSignature.Length; j++ )
                  {
                    if( byteSignature[j] != xmlMsByteArray[i + j] )
                    {
                      inconsistency = false;
                      break;
                    }
                  }

                  if( inconsistency )
                  {
                    xmlMsByteArray.RemoveRange( i, byteSignature.Length );
                    xmlMsByteArrayLength = xmlMsByteArrayLength - byteSignature.Length;
                    // After a removal the length shrinks, and stepping i back re-examines the same
                    // position, which now holds the next byte. For example, with pattern 1F, the
                    // bytes A 1F 1F B lose both 1F bytes.
                    i--;
                  }
                }
                else
                {
                  continue;
                }
              }
            }

            ms = new MemoryStream( xmlMsByteArray.ToArray() );
            // The record is replaced by a fresh object built from the stripped XML. Everything
            // written afterwards comes from this copy.
            record = (Z)m_XmlSerializer.Deserialize( ms );

            xmlMsByteArray.Clear();
            xmlMsByteArray = null;

            // clean up memory streams
            if( xmlWriter != null )
            {
              xmlWriter.Close();
              xmlWriter = null;
            }

            if( ms != null )
            {
              ms.Close();
              ms = null;
            }

            ms = new MemoryStream();
            xmlWriter = XmlWriter.Create( ms, new XmlWriterSettings
            {
              CloseOutput = true,
              Indent = true,
              Encoding = RunTime.DefaultEncoding
            } );

            // Checked again. If invalid characters remain, this throws, and the record becomes an
            // error instead of being written.
            this.m_XmlSerializer.Serialize( xmlWriter, record );
          }
          else
          {
            throw ex;
          }
        }

        // Reached only after a checked serialization has succeeded, so the main writer receives
        // only content that passed validation.
        this.m_XmlSerializer.Serialize( this.m_XmlWriter, record );
        ++this.OutCount;
      }
      catch( Exception e )
      {
        this.ProcessSerializeError( record, e );
        ++this.ErrorCount;
      }
      finally
      {
        if( xmlWriter != null )
        {
          xmlWriter.Close();
          xmlWriter = null;
        }

        if( ms != null )
        {
          ms.Close();
          ms.Dispose();
        }
      }
    }

    /// <summary>
    /// Gives the subclass the record and the exception first, then logs the message with one level
    /// of inner message appended, as "outer : inner".
    /// </summary>
    private void ProcessSerializeError( Z record, Exception exception )
    {
      CustomProcessSerializeError( record, exception );

      string description = exception.Message;
      if( exception.InnerException != null )
      {
        description += " : " + exception.InnerException.Message;
      }

      this.Parent.Log.Error( description );
    }
    #endregion
    #region Utility Methods
    /// <summary>
    /// Raises the run's working OpLock to this row version if it is higher. Bytes that cannot be
    /// converted leave it unchanged.
    /// </summary>
    protected void UpdateWorkingOpLock( byte[] oplockBytes )
    {
      this.m_WorkingOpLock = this.GetHighestOplock( this.m_WorkingOpLock, oplockBytes );
    }

    /// <summary>
    /// A null from the conversion makes the lifted comparison false, so the current value is kept.
    /// For example, current 500 and bytes worth 620 give 620.
    /// </summary>
    protected long GetHighestOplock( long currentOplock, byte[] oplockBytes )
    {
      var newOplock = this.GetOplockBytesAsLong( oplockBytes );

      if( newOplock > currentOplock )
      {
        return newOplock.Value;
      }
      else
      {
        return currentOplock;
      }
    }

    /// <summary>
    /// Returns the later of the two dates, or compareDateTime when they are equal.
    /// </summary>
    protected DateTime GetHighestDateTimeCreated( DateTime dateTime, DateTime compareDateTime )
    {
      return ( dateTime > compareDateTime ) ? dateTime : compareDateTime;
    }

    /// <summary>
    /// Reads the bytes as most-significant first. The copy keeps the caller's array from being
    /// reversed in place. For example, 00 00 00 00 00 00 01 00 gives 256. An array shorter than 8
    /// bytes throws inside BitConverter, and the empty catch turns that into null.
    /// </summary>
    protected long? GetOplockBytesAsLong( byte[] oplockBytes )
    {
      if( oplockBytes != null )
      {
        try
        {
          // create a copy so we don't reverse the array early
          byte[] oneByteArray = new byte[oplockBytes.Length];

          Array.Copy( oplockBytes, oneByteArray, oplockBytes.Length );
          if( BitConverter.IsLittleEndian )
            Array.Reverse( oneByteArray );

          return BitConverter.ToInt64( oneByteArray, 0 );
        }
        catch
        {
        }
      }

      return null;
    }

    /// <summary>
    /// Stores the later date plus one second. Later comparisons use the stored value, so with
    /// 10:00:05 seen first, the stored value is 10:00:06, and a later 10:00:06 changes nothing.
    /// </summary>
    protected void UpdateWorkingCreatedDate( DateTime createdDate )
    {
      if( createdDate > this.m_WorkingCreatedDate )
      {
        this.m_WorkingCreatedDate = createdDate.AddSeconds( 1 );
      }
    }

    /// <summary>
    /// Inverse of GetOplockBytesAsLong. It produces 8 bytes, most significant first, so 256 becomes
    /// 00 00 00 00 00 00 01 00.
    /// </summary>
    protected byte[] GetOplockAsByteArray( long oplock )
    {
      var byteArray = BitConverter.GetBytes( oplock );

      if( BitConverter.IsLittleEndian )
        Array.Reverse( byteArray );

      return byteArray;
    }

    protected byte[] GetTaskOpLockAsByteArray()
    {
      return this.GetOplockAsByteArray( this.ExportSettings.OpLockValue );
    }

    /// <summary>
    /// Values above int.MaxValue become a 16-digit hex literal, and smaller ones stay decimal. For
    /// example, 5 gives "5", and 4294967296 gives "0x0000000100000000".
    /// </summary>
    protected string GetTaskOpLockValueForQuery()
    {
      return this.ExportSettings.OpLockValue > int.MaxValue
                          ? "0x" + this.ExportSettings.OpLockValue.ToString( "X16" )
                          : this.ExportSettings.OpLockValue.ToString();
    }

    /// <summary>
    /// Key selector the paging operation uses to move past the last row of each page. Subclasses
    /// may override it.
    /// </summary>
    internal virtual object GetKey( object item )
    {
      return ( (PersistentObject)item ).PrimaryKey.Value;
    }

    /// <summary>
    /// Turns on paging and sets an S instance as the query owner before adding the configured
    /// joins. OuterJoin and LeftJoin both become left joins. A join type not listed in the switch
    /// keeps the Join object's default type.
    /// </summary>
    internal virtual void AddJoins( PersistentObjectCollection collection )
    {
      collection.Query.AllowPaging = AllowPagingType.Allow;
      collection.Query.Owner = new S();

      foreach( Sage200SdkJoin sdkJoin in this.SdkQuerySettings.Joins )
      {
        Sage.ObjectStore.Join join = new Sage.ObjectStore.Join( sdkJoin.FromTable, sdkJoin.ToTable, sdkJoin.FromColumn, sdkJoin.ToColumn );
        // The alias is what LogCustomQuery shows and what GetModifiedFiltersForCustomJoinedTables
        // prefers when naming the OpLock column.
        join.RightTableAlias = sdkJoin.ToTableAlias;

        switch( sdkJoin.JoinType )
        {
          case JoinTypeEnum.InnerJoin:
            join.Type = JoinType.Inner;
            break;
          case JoinTypeEnum.OuterJoin:
            join.Type = JoinType.Left;
            break;
          case JoinTypeEnum.LeftJoin:
            join.Type = JoinType.Left;
            break;
          case JoinTypeEnum.RightJoin:
            join.Type = JoinType.Right;
            break;
        }

        collection.Query.Joins.Add( join );
      }
    }

    /// <summary>
    /// For each join marked DetectModifications, adds an "Alias.OpLock greater than stored value"
    /// test, using the table name when there is no alias. The value is inserted as literal text, so
    /// the hex form is allowed. The first such test becomes the first condition of the first clause
    /// if that clause is empty. Every later test is OR'd as a sub-clause of that first condition.
    /// Other clauses are left as they are.
    /// </summary>
    private void GetModifiedFiltersForCustomJoinedTables( WhereSettings whereSettings )
    {
      if( this.SdkQuerySettings.Joins.Count > 0 )
      {
        string oplockValue = this.GetTaskOpLockValueForQuery();

        foreach( Sage200SdkJoin join in this.SdkQuerySettings.Joins )
        {
          if( join.DetectModifications )
          {
            if( whereSettings.WhereClauses.Count == 0 )
            {
              whereSettings.WhereClauses.Add( new WhereClause() );
            }

            string tableName = !string.IsNullOrEmpty( join.ToTableAlias ) ? join.ToTableAlias : join.ToTable;

            if( whereSettings.WhereClauses[0].Where.Count == 0 )
            {
              Where where = new Where
              {
                FieldName = tableName + ".OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = oplockValue
              };
              whereSettings.WhereClauses[0].Where.Add( where );
            }
            else
            {
              SubWhere subWhere = new SubWhere
              {
                LogicOperator = LogicOperatorEnum.Or,
                FieldName = tableName + ".OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = oplockValue
              };
              whereSettings.WhereClauses[0].Where[0].SubClauses.Add( subWhere );
            }
          }
        }
      }
    }
    #endregion Utility Methods

    #region Abstract Methods
    /// <summary>
    /// Returns an enumerable of the pertinent Persistent Object e.g. PersistentSalesOrders
    /// for sales orders. Implenentations need to set the Query property before returning
    /// the stored collection.
    /// </summary>
    /// <returns></returns>
    internal abstract PersistentObjectCollection GetCollection();

    /// <summary>
    /// Returns the name of the database field containing the keys of the persistent object e.g. PersistentOrder.Key
    /// for sales orders.
    /// </summary>
    /// <returns></returns>
    internal abstract string GetKeyFilterProperty();

    /// <summary>
    /// Returns the where clauses used to select new records.
    /// </summary>
    internal abstract List<WhereClause> GetNewFilters( PersistentObjectCollection collection );

    /// <summary>
    /// Returns the where clauses used to select modified records.
    /// </summary>
    internal abstract List<WhereClause> GetModifiedFilters( PersistentObjectCollection collection );

    /// <summary>
    /// Name of parent element in resulting XML
    /// </summary>
    /// <returns></returns>
    internal abstract string GetElementName();

    /// <summary>
    /// Builds the exported record from the fully re-fetched row. Returning null skips the row.
    /// </summary>
    internal abstract Z ProcessRecord( S item );

    /// <summary>
    /// Hook called before the serialization error is logged.
    /// </summary>
    protected abstract void CustomProcessSerializeError( Z record, Exception exception );

    #endregion



    #region Custom Field Helpers
    /* Normal SDK export tasks only support columns from the object in 
     * base query. Adding additional columns does nothing as they are 
     * filtered out by the Sage objects.
     * 
     * This is a workaround. Irritating because the SageData object expects
     * every single value set. You cannot set just some custom fields.
     */

    /// <summary>
    /// Contains the associated WeltaFen.Objects for each custom table
    /// e.g. CDF_NotesTitle_SOP applies to SalesOrders (Key is WeltaFen.Object.SalesOrders object, Value is the CDF_NotesTitle_SOP object)
    /// e.g. CustomerNoteHeader applies to Accounts (Key is WeltaFen.Object.Account object, Value is the CustomerNoteHeader object)
    /// </summary>
    private Dictionary<Type, List<string>> _customFieldTableObjectAssignment;

    /// <summary>
    /// Maps each requested column string to the Sage properties that supply it. It holds at most
    /// one property per matching Sage type.
    /// </summary>
    private Dictionary<string, List<PropertyInfo>> _customFieldToPropertyAssignment;

    /// <summary>
    /// Fallback for columns that have no matching property. It holds the Sage type and the actual
    /// column name of a field found on a new instance of that type.
    /// </summary>
    private Dictionary<string, Tuple<Type, string>> _customFieldToPersistentObjectFieldsCollection;

    /// <summary>
    /// Caching of the PersistentObjectCollection properties of a specific table on a specific Sage Persistent Object, retrieved from reflection
    /// </summary>
    private Dictionary<Tuple<PersistentObject, string>, PropertyInfo> _persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName;

    /// <summary>
    /// Registers the table names for the custom fields requested against the relevant business object they apply to.
    /// </summary>
    protected void RegisterConnectObjectCustomFieldTables<WeltaFenObject>( params string[] associatedTables )
        where WeltaFenObject : BaseObject
    {
      // Generic form that passes typeof(WeltaFenObject) to the overload below.
      RegisterConnectObjectCustomFieldTables( typeof( WeltaFenObject ), associatedTables );
    }

    protected void RegisterConnectObjectCustomFieldTables( Type connectType, params string[] associatedTables )
    {
      // Ignored for null types, for types not derived from BaseObject, and when no custom columns
      // are configured. Tables are appended, so the same name can appear more than once.
      if( (connectType != null) && connectType.IsSubclassOf( typeof( BaseObject ) ) )
      {
        //Save custom fields and table assignments
        if( this.SdkQuerySettings.Columns.Count > 0 )
        {
          List<string> tables = null;
          if( _customFieldTableObjectAssignment.ContainsKey( connectType ) )
          {
            tables = _customFieldTableObjectAssignment[connectType];
          }
          else
          {
            tables = new List<string>();
            _customFieldTableObjectAssignment.Add( connectType, tables );
          }

          tables.AddRange( associatedTables );
        }
      }
    }
    #endregion Custom Field Helpers

    /// <summary>
    /// Configures mapping of custom fields to both tables and properties from reflection
    /// </summary>
    private void ProcessCustomFields()
    {
      //Set up reflection to find custom field target objects
      this._persistentObjectAssembly = GetPersistentObjectAssembly();

      // Resolves custom columns in stages. It parses each column, finds Sage types for the tables,
      // drops tables with no type, and matches each column to a property or field. It then extends
      // the registered tables along configured joins and attaches still-unassigned column tables
      // to a registered type through a join.
      if( this._persistentObjectAssembly != null )
      {
        //Get list of custom field tables
        var allTables = new HashSet<string>();
        var mappedColumns = new Dictionary<string, Tuple<string, string>>(); //column, source table, source column

        foreach( var column in this.SdkQuerySettings.Columns )
        {
          GetCustomFieldColumnAndTable( column, out string tableName, out string columnName, out string aliasName );

          if( !string.IsNullOrWhiteSpace( tableName ) )
          {
            allTables.Add( tableName );
            // A column string listed twice makes Add throw. RunInternal's catch then fails the
            // whole run.
            mappedColumns.Add( column, new Tuple<string, string>( tableName, columnName ) );
          }
          else
          {
            this.Parent.Log.Warning( string.Format( "Failed to identify the source table for custom column '{0}', this field will not be present in the export. Ensure the table name is provided in the column definition e.g. [TableName].[ColumnName]", column ) );
          }
        }

        //Get list of Sage business objects (Persistent Objects) that the custom fields belong to
        var mappedPersistentObjectsCollections = GetPersistentObjectsForTables( this._persistentObjectAssembly, allTables );

        //Remove tables and columns not found
        foreach( var table in allTables )
        {
          if( !mappedPersistentObjectsCollections.ContainsKey( table ) )
          {
            this.Parent.Log.Warning( $"Failed to identify the PersistentObject for the table '{table}', all custom columns from this table will not be present in the export." );
            // ToList takes a snapshot so that entries can be removed from mappedColumns during the
            // loop.
            foreach( KeyValuePair<string, Tuple<string, string>> mappedColumn in mappedColumns.Where( ( a ) => a.Value.Item1 == table ).ToList() )
            {
              mappedColumns.Remove( mappedColumn.Key );
            }
          }
        }

        //Find properties
        foreach( KeyValuePair<string, Tuple<string, string>> column in mappedColumns )
        {
          bool found = false;
          // Safe to index, because tables without a Sage type were removed above.
          List<Type> persistentObjectTypes = mappedPersistentObjectsCollections[column.Value.Item1];
          foreach( Type persistentObjectType in persistentObjectTypes )
          {
            // Check for Property using PersistentObject column name matching
            IEnumerable<PropertyInfo> customFieldProperties = persistentObjectType.GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy )
              .Where( pi => pi.GetCustomAttributes( typeof( MetaDataFieldAttribute ) ).Count() > 0 ) //Cast implicit
              .Where( pi => pi.Name.Equals( column.Value.Item2, StringComparison.CurrentCultureIgnoreCase ) //Cast implicit
                || pi.GetCustomAttributes( typeof( MetaDataFieldAttribute ) ) != null && pi.GetCustomAttributes( typeof( MetaDataFieldAttribute ) ).Where( a => !string.IsNullOrEmpty( ( (MetaDataFieldAttribute)a ).ColumnName ) && ( (MetaDataFieldAttribute)a ).ColumnName.Equals( column.Value.Item2, StringComparison.CurrentCultureIgnoreCase ) ).Count() > 0 );

            if( customFieldProperties != null )
            {
              try
              {
                foreach( PropertyInfo customFieldProperty in customFieldProperties )
                {
                  if( !_customFieldToPropertyAssignment.ContainsKey( column.Key ) )
                  {
                    _customFieldToPropertyAssignment.Add( column.Key, new List<PropertyInfo> { customFieldProperty } );
                  }
                  else
                  {
                    _customFieldToPropertyAssignment[column.Key].Add( customFieldProperty );
                  }

                  found = true;
                  break;
                }
              }
              catch
              {
              }
            }
            customFieldProperties = null;

            if( !found )
            {
              // Check for Field using PersistentObject Friendly and Actual column names
              try
              {
                // Field fallback. It builds an instance of the type and searches its fields by
                // actual or friendly column name. Only the first type that matches is recorded,
                // and construction errors are ignored.
                PersistentObject persistentObject = (PersistentObject)Activator.CreateInstance( persistentObjectType );
                Sage.ObjectStore.Field sageField = persistentObject.Fields.FirstOrDefault( f => ( (Sage.ObjectStore.Builder.Field)f ).ActualColumnName.Equals( column.Value.Item2, StringComparison.CurrentCultureIgnoreCase ) || ( (Sage.ObjectStore.Builder.Field)f ).FriendlyName.Equals( column.Value.Item2, StringComparison.CurrentCultureIgnoreCase ) );
                if( sageField != null )
                {
                  if( !_customFieldToPersistentObjectFieldsCollection.ContainsKey( column.Key ) )
                  {
                    this.Parent.Log.Debug( $"Found {column.Key} in {persistentObjectType.Name}", LogLevelEnum.Task );
                    _customFieldToPersistentObjectFieldsCollection.Add( column.Key, new Tuple<Type, string>( persistentObjectType, ( (Sage.ObjectStore.Builder.Field)sageField ).ActualColumnName ) );
                  }
                  found = true;
                }
              }
              catch
              {
              }
            }
          }

          if( !found )
          {
            Parent.Log.Warning( $"Failed to find the property '{column.Value.Item2}' in the PersistentObject for the table '{column.Value.Item1}'. This field will not be present in the export." );
          }
        }
      }
      else
      {
        Parent.Log.Warning( "Failed to load the Sage.Accounting.PersistentObjects library, the custom columns will not be exported." );
      }

      // Extends each registered table list along the joins. If a list has only one end of a join,
      // the other end is added. For example, a list [A] and a join A to B becomes [A, B]. Brackets
      // are removed so names compare with the parsed column tables.
      foreach( Sage200SdkJoin join in this.SdkQuerySettings.Joins )
      {
        string fromTable = join.FromTable.Replace( "[", "" ).Replace( "]", "" );
        string toTable = join.ToTable.Replace( "[", "" ).Replace( "]", "" );
        string toTableAlias = join.ToTableAlias?.Replace( "[", "" ).Replace( "]", "" ) ?? string.Empty;

        foreach( KeyValuePair<Type, List<string>> custonFieldTableAssignment in _customFieldTableObjectAssignment )
        {
          IEnumerable<string> fromResult = custonFieldTableAssignment.Value.Where( l => l.Equals( fromTable ) );
          IEnumerable<string> toResult = custonFieldTableAssignment.Value.Where( l => l.Equals( toTable ) );
          if( fromResult.Count() == 0 && toResult.Count() > 0 )
          {
            _customFieldTableObjectAssignment[custonFieldTableAssignment.Key].Add( fromTable );
          }
          else if( fromResult.Count() > 0 && toResult.Count() == 0 )
          {
            _customFieldTableObjectAssignment[custonFieldTableAssignment.Key].Add( toTable );
          }
        }
      }

      //If tables have been supplied and are not associated with Category 1, add them all for Account category with a warning
      foreach( string customField in this.SdkQuerySettings.Columns )
      {
        this.GetCustomFieldColumnAndTable( customField, out string customFieldTable, out string customFieldColumn, out _ );

        // Case-sensitive test. The searches below compare ignoring case.
        int assignmentCount = _customFieldTableObjectAssignment.Values.Where( l => l.Contains( customFieldTable ) ).Count();
        if( assignmentCount == 0 )
        {
          if( !string.IsNullOrWhiteSpace( customFieldTable ) )
          {
            //Try and find an association based on the union keys
            Type parentType = null;
            foreach( var kvp in _customFieldTableObjectAssignment )
            {
              Type type = kvp.Key;

              var tables = kvp.Value;
              // The comparer treats names that are equal ignoring case as equal (0), and all
              // others as unequal (1).
              tables.RemoveDuplicates( ( x, y ) => x.Equals( y, StringComparison.CurrentCultureIgnoreCase ) ? 0 : 1 );

              foreach( string table in tables )
              {
                if( table.Equals( customFieldTable, StringComparison.CurrentCultureIgnoreCase ) )
                {
                  parentType = type;
                  // The break leaves only the inner loop, so a later type that also lists the
                  // table replaces parentType.
                  break;
                }
              }
            }

            // Second attempt. It finds a join that links an already registered table to the
            // column's table, either by table name or by the join's alias, and uses the type that
            // owns that registered table.
            if( parentType == null )
            {
              foreach( var kvp in _customFieldTableObjectAssignment )
              {
                Type type = kvp.Key;
                List<string> tables = kvp.Value;
                tables.RemoveDuplicates( ( x, y ) => x.Equals( y, StringComparison.CurrentCultureIgnoreCase ) ? 0 : 1 );

                foreach( string table in tables )
                {
                  foreach( Sage200SdkJoin join in this.SdkQuerySettings.Joins )
                  {
                    string joinTableFrom = join.FromTable.Replace( "[", "" ).Replace( "]", "" );
                    string joinTableTo = join.ToTable.Replace( "[", "" ).Replace( "]", "" );
                    string joinTableAlias = join.ToTableAlias?.Replace( "[", "" ).Replace( "]", "" ) ?? string.Empty;

                    // Compare selected column's table against the pattern
                    if( (joinTableFrom.Equals( table, StringComparison.CurrentCultureIgnoreCase ) && joinTableTo.Equals( customFieldTable, StringComparison.CurrentCultureIgnoreCase ))
                        || (joinTableTo.Equals( table, StringComparison.CurrentCultureIgnoreCase ) && joinTableFrom.Equals( customFieldTable, StringComparison.CurrentCultureIgnoreCase ))
                        || (joinTableFrom.Equals( table, StringComparison.CurrentCultureIgnoreCase ) && joinTableAlias.Equals( customFieldTable, StringComparison.CurrentCultureIgnoreCase ))
                        || (joinTableAlias.Equals( table, StringComparison.CurrentCultureIgnoreCase ) && joinTableFrom.Equals( customFieldTable, StringComparison.CurrentCultureIgnoreCase )))
                    {
                      parentType = type;
                      break;
                    }
                  }
                  if( parentType != null )
                    break;
                }
                if( parentType != null )
                  break;
              }
            }

            if( parentType != null )
            {
              this.RegisterConnectObjectCustomFieldTables( parentType, customFieldTable );
            }
          }
          else
          {
            this.Parent.Log.Warning( string.Format( "Failed to identify the source table for custom column '{0}', this field will not be present in the export. Ensure the table name is provided in the column definition e.g. [TableName].[ColumnName]", customFieldColumn ) );
          }
        }
      }
    }

    /// <summary>
    /// Helper method for loading S200 SDK assembly from base class location.
    /// </summary>
    /// <returns></returns>
    private Assembly GetPersistentObjectAssembly()
    {
      // Looks for the persistent-object assembly among this assembly's references and loads it. A
      // load failure is logged and gives null, and the custom-column mapping then reports a
      // warning.
      AssemblyName[] assemblies = Assembly.GetExecutingAssembly().GetReferencedAssemblies();

      AssemblyName assemblyName = null;
      foreach( AssemblyName assembly in assemblies )
      {
        if( assembly.Name == "Sage.Accounting.PersistentObjects" )
        {
          assemblyName = assembly;
          break;
        }
      }

      if( assemblyName != null )
      {
        try
        {
          return Assembly.Load( assemblyName );
        }
        catch( Exception ex )
        {
          Parent.Log.Error( ex );
        }
      }

      return null;
    }

    /// <summary>
    /// The table and column will be extracted if the supplied string is in the format 
    /// "[{Table}].[{ColumnName}]", "[{Table}].{ColumnName}" or "{Table}.{ColumnName}"
    /// and an optional " AS {Alias}" alias specifier.
    /// </summary>
    /// <param name="customField"></param>
    /// <param name="table"></param>
    /// <param name="column"></param>
    /// <param name="alias"></param>
    private void GetCustomFieldColumnAndTable( string customField, out string table, out string column, out string alias )
    {
      // For example, "[T].[C] AS X" gives table T, column C and alias X, and "C" alone gives only
      // the column. The " AS " test is case-sensitive and uses the first occurrence. Three or more
      // dot-separated parts leave both table and column empty. Brackets are stripped only after
      // splitting.
      table = string.Empty;
      column = string.Empty;
      alias = string.Empty;

      if( customField.Contains( " AS " ) )
      {
        int index = customField.IndexOf( " AS " );
        alias = customField.Substring( index + " AS ".Length );
        customField = customField.Substring( 0, index );
      }

      string[] values = customField.Split( new[] { '.' } );
      if( values.Length == 2 )
      {
        table = values[0];
        column = values[1];
      }
      else if( values.Length == 1 )
      {
        column = values[0];
      }

      table = table.Replace( "[", "" ).Replace( "]", "" );
      column = column.Replace( "[", "" ).Replace( "]", "" );
    }

    /// <summary>
    /// Returns the S200 SDK Persistent Objects that match the table name, presumed to link to the database 
    /// timestamped table used to store the custom fields.
    /// 
    /// This is used to match which S200 SDK object should be populated on the relevant Connect Object.
    /// </summary>
    /// <param name="assembly"></param>
    /// <param name="tables"></param>
    /// <returns></returns>
    private Dictionary<string, List<Type>> GetPersistentObjectsForTables( Assembly assembly, HashSet<string> tables )
    {
      // Scans every type in the assembly once per table for concrete PersistentObject subclasses
      // whose PersistentObjectAttribute TableName matches, ignoring case. Tables with no such type
      // get no entry, which ProcessCustomFields uses to drop them.
      var persistentObjectTypes = new Dictionary<string, List<Type>>();

      Type baseType = typeof( PersistentObject );
      foreach( string table in tables )
      {
        IEnumerable<Type> types = assembly.GetTypes()
          .Where( t => t.IsClass && !t.IsAbstract
            && t.IsSubclassOf( baseType ) //Cast implicit
            && t.GetCustomAttribute( typeof( PersistentObjectAttribute ) ) != null //Cast implicit
            && ( (PersistentObjectAttribute)t.GetCustomAttribute( typeof( PersistentObjectAttribute ) ) ).TableName.Equals( table, StringComparison.CurrentCultureIgnoreCase ) );

        if( types != null )
        {
          foreach( Type type in types )
          {
            System.Attribute attribute = type.GetCustomAttribute( typeof( PersistentObjectAttribute ) );
            if( attribute != null && ( (PersistentObjectAttribute)attribute ).TableName.Equals( table, StringComparison.CurrentCultureIgnoreCase ) )
            {
              if( persistentObjectTypes.ContainsKey( table ) )
              {
                List<Type> objects = persistentObjectTypes[table];
                if( !objects.Contains( type ) )
                {
                  objects.Add( type );
                }
              }
              else
              {
                persistentObjectTypes.Add( table, new List<Type> { type } );
              }
            }
          }
        }
      }

      return persistentObjectTypes;
    }

    /// <summary>
    /// Updates the desired connect object with the desired custom fields based on a PersistentObject (which is the business object that Sage uses to group custom fields).
    /// </summary>
    protected void AddCustomFieldCollectionToConnectObject( PersistentObject sageObject, BaseObject connectObject )
    {
      // The flag is true only in the outermost call, which sets _currentPersistentObject and
      // clears it at the end. Nested calls made through GetCustomFieldValues see it already set,
      // so they return as soon as one column yields a value. It requires
      // _currentRecordCustomFields, which exists only while Process is handling a row.
      bool alreadyDefined = false;
      if( this._currentPersistentObject == null )
      {
        this._currentPersistentObject = sageObject;
        alreadyDefined = true;
      }

      // Get table associations and expected custom fields
      var type = connectObject.GetType();
      // Only columns that resolved to a property or field, whose table is registered for this
      // record's type, and that the record does not already hold are read.
      if( this._customFieldTableObjectAssignment.ContainsKey( type ) )
      {
        int i = 0;
        while( i < _currentRecordCustomFields.Count )
        {
          var customField = this._currentRecordCustomFields[i];

          if( this._customFieldToPropertyAssignment.ContainsKey( customField ) || this._customFieldToPersistentObjectFieldsCollection.ContainsKey( customField ) )
          {
            // Get the expected tables and columns from the custom fields
            this.GetCustomFieldColumnAndTable( customField, out string table, out string column, out string alias );
            // Check if the object is associated with the current table
            List<string> tables = this._customFieldTableObjectAssignment[type];
            if( tables.Contains( table ) )
            {
              bool valueFound = false;

              //Skip if there is nothing to do
              if( (connectObject.CustomFields == null) || !connectObject.CustomFields.Contains( column ) )
              {
                List<CustomField> cf = this.GetCustomFieldValues( customField, table, column, alias, sageObject, connectObject, out valueFound );
                if( (cf != null) && (cf.Count > 0) )
                {
                  if( connectObject.CustomFields == null )
                  {
                    connectObject.CustomFields = new CustomFieldCollection();
                  }
                  connectObject.CustomFields.AddRange( cf );
                }

                // Early exit applies only to nested calls. The outermost call goes through every
                // column.
                if( (valueFound || ((connectObject.CustomFields != null) && connectObject.CustomFields.Contains( column ))) && !alreadyDefined )
                {
                  return;
                }
              }
            }
          }

          ++i;
        }
      }

      if( alreadyDefined )
      {
        this._currentPersistentObject = null;
      }
    }

    /// <summary>
    /// Get custom field data from a desired table in the persistent object 
    /// </summary>
    private List<CustomField> GetCustomFieldValues( string customField, string table, string column, string alias, PersistentObject sageObject, BaseObject connectObject, out bool valueFound )
    {
      // Tries three sources in turn. First a mapped property declared on this Sage object's type
      // or a base type, which also raises the working OpLock from the object's OpLock property.
      // Then a cached field on the object. Then a descent into a child collection or child object
      // for the column's table.
      var customFields = new List<CustomField>();

      valueFound = false;
      if( this._customFieldToPropertyAssignment.ContainsKey( customField ) )
      {
        // Get custom field values
        PropertyInfo customFieldProperty = null;
        var customFieldProperties = this._customFieldToPropertyAssignment[customField];
        if( customFieldProperties != null )
        {
          var sageObjectType = sageObject.GetType();
          foreach( var pi in customFieldProperties )
          {
            if( (pi.DeclaringType == sageObjectType) || sageObjectType.IsSubclassOf( pi.DeclaringType ) )
            {
              customFieldProperty = pi;
              customFields.Add( this.GetCustomFieldValue( pi, sageObject, column, alias ) );
              valueFound = true;
              PropertyInfo opLockProperty = sageObjectType.GetProperty( "OpLock" );
              if( opLockProperty != null )
              {
                this.UpdateWorkingOpLock( (byte[])opLockProperty.GetValue( sageObject ) );
              }
              break;
            }
          }
        }
      }

      if( !valueFound && _customFieldToPersistentObjectFieldsCollection.ContainsKey( customField ) )
      {
        Tuple<Type, string> persistentObjectTypeAndColumnName = _customFieldToPersistentObjectFieldsCollection[customField];

        //Use Sage Persistent Object's cached values in case query's column collection didn't contain desired field, this should never be the case, but is here as a triple-check fallback
        var sageObjectType = sageObject.GetType();
        if( persistentObjectTypeAndColumnName.Item1.Equals( sageObjectType ) || sageObjectType.IsSubclassOf( persistentObjectTypeAndColumnName.Item1 ) )
        {
          Sage.ObjectStore.Field sageField = sageObject.Fields.FirstOrDefault( f => ( (Sage.ObjectStore.Builder.Field)f ).ActualColumnName.Equals( persistentObjectTypeAndColumnName.Item2, StringComparison.CurrentCultureIgnoreCase ) );
          if( sageField != null )
          {
            customFields.Add( new CustomField( this.GetCustomFieldName( column, alias ), this.GetFormattedValue( sageField.Value ) ) );
            valueFound = true;
          }
        }
      }

      if( !valueFound )
      {
        // Depth check before descending. Levels 0 to 4 may recurse, so at most five nested
        // descents happen. At depth 5 the column is removed from the run's working list, so later
        // records no longer try it.
        if( _relatedRecordCustomFieldRecursionCounter > MAXIMUM_RELATED_RECORD_CUSTOM_FIELD_RECURSION )
        {
          this.Parent.Log.Warning( $"The custom field {customField} could not be identified prior to the maximum related objects recursion counter being reached ({MAXIMUM_RELATED_RECORD_CUSTOM_FIELD_RECURSION}). This custom field will not appear in the export file." );
          this._workingCustomFields.Remove( customField );
        }
        else
        {
          this._relatedRecordCustomFieldRecursionCounter++;

          // From here on, valueFound reports whether a child property for the table was found, and
          // that is what the caller receives. The collection form is tried before the single
          // object.
          PersistentObjectCollection childSageObjects = GetPersistentObjectCollectionsForTable( this._persistentObjectAssembly, sageObject, table, out valueFound );
          if( valueFound )
          {
            if( childSageObjects != null )
            {
              foreach( PersistentObject childSageObject in childSageObjects )
              {
                AddCustomFieldCollectionToConnectObject( childSageObject, connectObject );
              }
            }
          }
          else
          {
            PersistentObject childSageObject = GetPersistentObjectForTable( this._persistentObjectAssembly, sageObject, table, out valueFound );
            if( valueFound )
            {
              if( childSageObject != null )
              {
                AddCustomFieldCollectionToConnectObject( childSageObject, connectObject );
              }
            }
          }
          // The depth counter is decremented on the way out, so it measures nesting depth rather
          // than the total number of lookups per record.
          _relatedRecordCustomFieldRecursionCounter--;
        }
      }
      return customFields;
    }

    /// <summary>
    /// Turns a Sage value into export text. DateTime values use a sortable pattern without a time
    /// zone. Byte arrays become hex without separators, so {0x0A, 0xFF} gives "0AFF". Enums become
    /// their underlying number, and persistent objects become their primary key. Anything else uses
    /// ToString. Null stays null.
    /// </summary>
    private string GetFormattedValue( object valueAsObject )
    {
      if( valueAsObject == null )
      {
        return null;
      }

      //Intrepret the proper value type
      Type sageValueType = valueAsObject.GetType();
      if( sageValueType == typeof( DateTime ) )
      {
        return ( (DateTime)valueAsObject ).ToString( "yyyy-MM-ddTHH:mm:ss" );
      }
      else if( sageValueType == typeof( byte[] ) )
      {
        string valueBytesAsString = BitConverter.ToString( (byte[])valueAsObject );
        return valueBytesAsString.Replace( "-", "" );
      }
      else if( sageValueType.IsEnum )
      {
        return Convert.ChangeType( valueAsObject, Enum.GetUnderlyingType( sageValueType ) ).ToString();
      }
      else if( valueAsObject is PersistentObject )
      {
        return ( ( valueAsObject as PersistentObject ).PrimaryKey.Value ).ToString();
      }
      else
      {
        return valueAsObject.ToString();
      }
    }

    private string GetCustomFieldName( string column, string alias )
    {
      // The alias wins when given, so "[T].[C] AS X" is exported under the name X.
      return !string.IsNullOrEmpty( alias ) ? alias : column;
    }

    private CustomField GetCustomFieldValue( PropertyInfo customFieldProperty, PersistentObject sageObject, string column, string alias )
    {
      object valueAsObject = customFieldProperty.GetValue( sageObject );
      string value = this.GetFormattedValue( valueAsObject );

      return new CustomField( this.GetCustomFieldName( column, alias ), value );
    }

    /// <summary>
    /// Gets the target object based on Sage's PersistentObject collection
    /// 
    /// Allows the logic to walk the tables, gets first referenced table's target 
    /// object. Then if not found, as the second table is referenced, find the 
    /// intermediary object and recursively call to walk the tables until a match
    /// in the timestamped tables is found.
    /// </summary>
    private T GetSageObjectForTable<T>( Assembly assembly, PersistentObject sageParentObject, string childTable, out bool propertyFound )
    {
      // Finds the property on the parent whose type is T and whose MetaDataField FieldPropertyName
      // starts with "_" followed by the table name, ignoring case. The first such property is
      // cached by parent object and table. When no property is found, nothing is cached, so the
      // reflection search repeats. propertyFound is true only when the property's value is a
      // non-null T.
      T result = default( T );
      propertyFound = false;

      Tuple<PersistentObject, string> propertyMapKey = Tuple.Create( sageParentObject, childTable );

      PropertyInfo childTablePropertyInfo = null;
      if( this._persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName.ContainsKey( propertyMapKey ) )
      {
        childTablePropertyInfo = this._persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName[propertyMapKey];
      }
      else
      {
        var baseType = typeof( T );
        IEnumerable<System.Reflection.PropertyInfo> properties = sageParentObject.GetType()
          .GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy ) //Cast implicit
          .Where( t => (t.PropertyType == baseType || t.PropertyType.IsSubclassOf( baseType ))
            && t.GetCustomAttributes( typeof( MetaDataFieldAttribute ) ).Where( a => ( (MetaDataFieldAttribute)a ).FieldPropertyName.StartsWith( $"_{childTable}", StringComparison.CurrentCultureIgnoreCase ) ).Count() > 0 ); //Cast Iplicit and lambda expression args

        if( properties != null && properties.Count() > 0 )
        {
          childTablePropertyInfo = properties.First();
          this._persistentObjectCollectionPropertyFromParentSageObjectAndChildTableName.Add( propertyMapKey, childTablePropertyInfo );
        }
      }

      if( childTablePropertyInfo != null )
      {
        object propertyObject = childTablePropertyInfo.GetValue( sageParentObject );
        // A null value leaves the property reported as not found.
        if( propertyObject != null && ( propertyObject is T || propertyObject.GetType().IsSubclassOf( typeof( T ) ) ) )
        {
          result = (T)propertyObject;
          propertyFound = true;
        }
        else
        {
          propertyObject = null;
        }
      }

      return result;
    }

    /// <summary>
    /// Single-object form used after the collection form finds nothing.
    /// </summary>
    private PersistentObject GetPersistentObjectForTable( Assembly assembly, PersistentObject sageParentObject, string childTable, out bool propertyFound )
    {
      return this.GetSageObjectForTable<PersistentObject>( assembly, sageParentObject, childTable, out propertyFound );
    }

    private PersistentObjectCollection GetPersistentObjectCollectionsForTable( Assembly assembly, PersistentObject sageParentObject, string childTable, out bool propertyFound )
    {
      return this.GetSageObjectForTable<PersistentObjectCollection>( assembly, sageParentObject, childTable, out propertyFound );
    }

    /// <summary>
    /// Builds the account contact from the customer's main telephone, fax and web details. The
    /// address and UniqueId come from the first location whose type is named "Main". Names, email,
    /// mobile and all roles come from the first contact that is the preferred contact for the
    /// "Account" role. If there is no such location or contact, those parts stay unset.
    /// </summary>
    protected Contact ProcessDefaultAddress( PersistentCustomer customer, bool useSegmentedAddress )
    {
      //Create account/customer object
      Contact contactAccount = new Contact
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

      //Find main address
      foreach( PersistentSLCustomerLocation selectedLocation in customer.SLCustomerLocations )
      {
        if( selectedLocation.SYSTraderLocationType.Name == "Main" )
        {
          contactAccount.UniqueId = selectedLocation.PrimaryKey.DbValue.ToString();
          this.ProcessSLCustomerLocation( selectedLocation, contactAccount, useSegmentedAddress );
          break;
        }
      }

      //Find main contact
      bool foundRole = false;
      foreach( PersistentSLCustomerContact contact in customer.SLCustomerContacts )
      {
        foreach( PersistentSLCustomerContactRole role in contact.SLCustomerContactRoles )
        {
          if( role.SYSTraderContactRole.Role == "Account" && role.IsPreferredContactForRole )
          {
            contactAccount.FullName = contact.ContactName;
            contactAccount.Title = contact.Salutation.Description;
            contactAccount.Forename = contact.FirstName;
            contactAccount.Middlename = contact.MiddleName;
            contactAccount.Surname = contact.LastName;

            PersistentSLCustomerContactValue emailValue = this.GetDefaultContactValue( contact, 2 ); //Email
            PersistentSLCustomerContactValue mobileValue = this.GetDefaultContactValue( contact, 5 ); //Mobile
            contactAccount.Mobile = mobileValue?.ContactValueSubscriberNumber;
            contactAccount.MobileAreaCode = mobileValue?.ContactValueAreaCode;
            contactAccount.MobileCountryCode = mobileValue?.ContactValueCountryCode;
            contactAccount.Email = emailValue?.ContactValue;

            foreach( PersistentSLCustomerContactRole contactRole in contact.SLCustomerContactRoles )
            {
              contactAccount.Roles.Add( this.ProcessContactRole( contactRole ) );
            }

            foundRole = true;
            break;
          }
        }

        // The inner break stops the role loop only, so this flag also ends the contact loop.
        if( foundRole )
        {
          break;
        }
      }

      return contactAccount;
    }

    /// <summary>
    /// Builds a contact from one customer contact and its preferred values for the numbered contact
    /// types. It also adds the location address and the roles, raises the working OpLock from the
    /// contact, its values and its roles, and attaches custom fields. Because of the custom fields,
    /// it must run while Process is handling a row.
    /// </summary>
    protected Contact ProcessContact( PersistentCustomer customer, PersistentSLCustomerContact contact, bool useSegmentedAddress )
    {
      PersistentSLCustomerContactValue telephoneValue = this.GetDefaultContactValue( contact, 0 ); //Phone
      PersistentSLCustomerContactValue faxValue = this.GetDefaultContactValue( contact, 1 ); //Fax
      PersistentSLCustomerContactValue emailValue = this.GetDefaultContactValue( contact, 2 ); //Email
      PersistentSLCustomerContactValue websiteValue = this.GetDefaultContactValue( contact, 3 ); //Website
      PersistentSLCustomerContactValue mobileValue = this.GetDefaultContactValue( contact, 5 ); //Mobile

      PersistentSLCustomerLocation selectedLocation = contact.SLCustomerLocation;

      //Create contact object
      Contact contactAccount = new Contact
      {
        UniqueId = contact.PrimaryKey.DbValue.ToString(),
        Company = customer.CustomerAccountName,
        FullName = contact.ContactName,
        Title = contact.Salutation.Description,
        Forename = contact.FirstName,
        Middlename = contact.MiddleName,
        Surname = contact.LastName,
        Telephone = telephoneValue?.ContactValueSubscriberNumber,
        TelephoneAreaCode = telephoneValue?.ContactValueAreaCode,
        TelephoneCountryCode = telephoneValue?.ContactValueCountryCode,
        Fax = faxValue?.ContactValueSubscriberNumber,
        FaxAreaCode = faxValue?.ContactValueAreaCode,
        FaxCountryCode = faxValue?.ContactValueCountryCode,
        Mobile = mobileValue?.ContactValueSubscriberNumber,
        MobileAreaCode = mobileValue?.ContactValueAreaCode,
        MobileCountryCode = mobileValue?.ContactValueCountryCode,
        Email = emailValue?.ContactValue,
        Website = websiteValue?.ContactValue
      };
      // Applied after the initializer, so it can override the Company value set there.
      contactAccount.SetCompany( customer.CustomerAccountName, contact.ContactName );
      this.ReadExternalIdFromTruth( ref contactAccount );


      this.ProcessSLCustomerLocation( selectedLocation, contactAccount, useSegmentedAddress );

      this.UpdateWorkingOpLock( contact.OpLock );

      foreach( PersistentSLCustomerContactRole role in contact.SLCustomerContactRoles )
      {
        contactAccount.Roles.Add( this.ProcessContactRole( role ) );
      }

      this.AddCustomFieldCollectionToConnectObject( contact, contactAccount );

      return contactAccount;
    }

    protected void ProcessSLCustomerLocation( PersistentSLCustomerLocation selectedLocation, Contact contact, bool useSegmentedAddress )
    {
      // A null location or contact leaves the contact untouched. Town, county and country are
      // copied only for segmented addresses.
      if( (selectedLocation != null) && (contact != null) )
      {
        contact.Address1 = selectedLocation.AddressLine1;
        contact.Address2 = selectedLocation.AddressLine2;
        contact.Address3 = selectedLocation.AddressLine3;
        contact.Address4 = selectedLocation.AddressLine4;
        contact.Postcode = selectedLocation.PostCode;

        if( useSegmentedAddress )
        {
          contact.Town = selectedLocation.City;
          contact.County = selectedLocation.County;
          contact.CountryName = selectedLocation.AddressCountry.Name;
          contact.Country = selectedLocation.AddressCountry.Code;
        }
      }
    }

    /// <summary>
    /// Raises the working OpLock from the role. The UniqueId is the role type's key, not the
    /// assignment row's key.
    /// </summary>
    protected Role ProcessContactRole( PersistentSLCustomerContactRole role )
    {
      this.UpdateWorkingOpLock( role.OpLock );

      return new Role
      {
        UniqueId = role.SYSTraderContactRoleDbKey.ToString(),
        Name = role.SYSTraderContactRole.Role,
        IsPreferred = role.IsPreferredContactForRole
      };
    }

    /// <summary>
    /// Filters the contact's values by type id and the preferred flag, and returns the first match
    /// or null. Callers therefore read the result with ?. operators. Only a found value raises the
    /// working OpLock.
    /// </summary>
    protected PersistentSLCustomerContactValue GetDefaultContactValue( PersistentSLCustomerContact contact, int contactTypeId )
    {
      List<Filter> filters = new List<Filter>();
      filters.Add( new Filter( "SYSContactTypeDbKey", contactTypeId ) );
      filters.Add( new Filter( "IsPreferredValue", 1 ) );

      /* Using the SLCustomer.SLCustomerLocation.Location.LocationContactFilterCollection.Filters
       * means that you get a preferred contact value back, but if you put multiple records with
       * IsPrefferedValue of 1, the full value is NULL. This results in the loop not "completing".
       * It stops on the first index change.
       */

      PersistentSLCustomerContactValues contactValues = GeneralHelper.ApplyFilters( () => new PersistentSLCustomerContactValues(), contact.SLCustomerContactValues, filters );
      PersistentSLCustomerContactValue contactValue = contactValues.First;
      if( contactValue != null )
      {
        this.UpdateWorkingOpLock( contactValue.OpLock );
      }

      contactValues = null;
      return contactValue;
    }

    /// <summary>
    /// Opens its own connection and runs a one-row query sorted on OpLock. It returns that row's
    /// OpLock converted as in GetOplockBytesAsLong. A missing connection pointer, a failed connect,
    /// no rows, or any exception all give null.
    /// </summary>
    public long? GetHighestOplockValueFromSage()
    {
      try
      {
        if( ConnectionPointer != null )
        {
          using( ConnectionService connectionService = new ConnectionService() )
          {
            Sage200Company selectedCompany = this.ConnectionPointer.GetConnection( connectionService ) as Sage200Company; //Cast implicit

            // Falls back to a log that discards output when the active workflow has none.
            ILog runtimeLog = RunTime.ActiveWorkflow.Log ?? new NullLog();

            if( ( selectedCompany != null ) && selectedCompany.Connect( PersistentConnectionService.Instance, runtimeLog ) )
            {
              using( PersistentObjectCollection pobjColl = this.GetCollection() ) //For export tasks, this is always the collection for $"PersistentSl{endpoint}", where endpoint is the Sage Persistent Object
              {
                if( pobjColl.Query == null )
                {
                  pobjColl.Query = new Query( pobjColl.Owner );
                }

                Sort sort = new Sort( "OpLock", false );
                pobjColl.Query.Sorts.Add( sort );
                pobjColl.Query.Max = 1;

                pobjColl.Find();
                if( pobjColl.First != null )
                {
                  var pObj = (IMetaDataObject)pobjColl.First;
                  byte[] oplockBytes = (byte[])pObj.Fields["OpLock"].Value; //This cast always works because we explicitly set that field as part of the Query sorting, and this is never a side effect from an altered SDKQuery.

                  return this.GetOplockBytesAsLong( oplockBytes );
                }
              }
            }
          }
        }
      }
      catch
      {

      }
      return null;
    }

    /// <summary>
    /// Uses caching to keep track of returned off, incase multiple export records use related items.
    /// the reason for this is for a bug with the SDK and disposed collections.
    /// </summary>
    /// <param name="recordCache"></param>
    /// <param name="recordId"></param>
    /// <param name="getRecord"></param>
    /// <returns></returns>
    protected object GetRecord( ref Dictionary<string, object> recordCache, string recordId, Func<object> getRecord )
    {
      // With caching off, the delegate is called every time. Otherwise the caller's dictionary is
      // created through ref if needed, registered for clearing when the run ends, and used to
      // memoize results by id, null results included. So each cache lasts for one run.
      if( !this.UseCaching )
      {
        return getRecord();
      }
      if( _recordCaches == null )
      {
        _recordCaches = new List<Dictionary<string, object>>();
      }
      if( recordCache == null )
      {
        recordCache = new Dictionary<string, object>();
      }
      if( !_recordCaches.Contains( recordCache ) )
      {
        _recordCaches.Add( recordCache );
      }
      if( recordCache.ContainsKey( recordId ) )
      {
        return recordCache[recordId];
      }
      else
      {
        object record = getRecord();
        recordCache.Add( recordId, record );
        return record;
      }
    }



    /// <summary>
    /// Keeps track of the current recursion, this is questionable if anyone is using a task that honestly
    /// needs an increase in this value. Hence we stop at 4. This should be configurable in the future if needed.
    /// </summary>
    private const int MAXIMUM_RELATED_RECORD_CUSTOM_FIELD_RECURSION = 4;
    /// <summary>
    /// Current nesting depth of related-object lookups for the record being processed. Process
    /// resets it to 0 for each row.
    /// </summary>
    private int _relatedRecordCustomFieldRecursionCounter;
    /// <summary>
    /// Keeps track of dynamic and custom fields in the current record.
    /// </summary>
    protected List<string> _currentRecordCustomFields;
    /// <summary>
    /// Loaded once per run by ProcessCustomFields and cleared in the finally.
    /// </summary>
    private Assembly _persistentObjectAssembly;
    /// <summary>
    /// Marks an outermost AddCustomFieldCollectionToConnectObject call in progress, so nested calls
    /// can tell they are nested.
    /// </summary>
    private PersistentObject _currentPersistentObject;
    /// <summary>
    /// Encoded cleanse strings, built at the start of each run.
    /// </summary>
    private List<byte[]> _byteSignaturesToRemove;
    /// <summary>
    /// Kept so that Process can stop the paging operation on cancellation.
    /// </summary>
    private LargeDataSetEnumerableOperation _operation;
    /// <summary>
    /// Query joins captured after AddJoins, used only by LogCustomQuery.
    /// </summary>
    private Joins _joins;
    /// <summary>
    /// Paged query collection, disposed at the end of its using block in RunInternal.
    /// </summary>
    private PersistentObjectCollection _largeDataSetEnumerablePersistentObjects;
    /// <summary>
    /// Re-query collection for single rows, disposed alongside the paged collection.
    /// </summary>
    private PersistentObjectCollection _processPersistentObjects;
    /// <summary>
    /// Columns still worth resolving this run. It shrinks when a column exceeds the recursion
    /// limit.
    /// </summary>
    private List<string> _workingCustomFields;
    /// <summary>
    /// Set in BaseSdkExportInitialise before Initialise, for subclasses to use in their filters.
    /// </summary>
    protected byte[] _oplockBytes;
    protected string _oplockQuery;

    /// <summary>
    /// Store caches for small tables.
    /// </summary>
    protected List<Dictionary<string, object>> _recordCaches;
    /// <summary>
    /// When false, GetRecord never stores anything and always calls its delegate.
    /// </summary>
    public bool UseCaching { get; set; } = true;
  }
}
