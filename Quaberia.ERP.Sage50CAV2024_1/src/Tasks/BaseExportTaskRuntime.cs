using SimplySDK;
using SimplySDK.Support;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Common.Serialization;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    /// <summary>
    /// Runs an export in two passes. First it reads every matching record id, then it loads full
    /// rows in pages of PageSize ids. ProcessRow builds up CurrentRecord across rows, and
    /// OutputCurrentRecord writes it out.
    /// </summary>
    public abstract class BaseExportTaskRuntime<TRecord> : BaseTaskRuntime where TRecord : Model.BaseObject, new()
    {
        protected TRecord CurrentRecord { get; private set; }
        public QuaberiaObject OutputFile { get; set; }
        public Objects.ExportSettings ExportSettings { get; set; }
        public List<Where> Filters { get; set; }
        public int PageSize { get; set; }

        private DateTime _workingModifiedDate;
        private XmlSerializer _xmlSerializer;
        private XmlWriter _xmlWriter;

        /// <summary>
        /// The first column of each returned row is taken as the record id.
        /// </summary>
        protected abstract SelectQuery BuildIdQuery();
        protected abstract SelectQuery BuildRecordQuery(IEnumerable<string> recordIds);
        protected virtual void RunAdditionalQueriesBeforeExport(SDKDatabaseUtility dbUtils) { }
        /// <summary>
        /// Several rows can belong to one record. Implementations call OutputCurrentRecord before
        /// starting a new record.
        /// </summary>
        protected abstract void ProcessRow(DataRow row);

        protected override QuaberiaObject RunSageInternal<T>(T task, Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            // Serializer
            _xmlSerializer = new XmlSerializer(typeof(TRecord));

            // XML Writer
            var xmlWriterSettings = new XmlWriterSettings() { CloseOutput = true, Indent = true };

            // Setup the working modified date
            _workingModifiedDate = ExportSettings.DateTimeModified;

            // Output File
            using (var outputStream = OutputFile.OpenWrite("Output File"))
            using (_xmlWriter = XmlWriter.Create(outputStream, xmlWriterSettings))
            {
                // Write Start of XML
                WriteStartList(_xmlWriter, GetXmlRootName(typeof(TRecord)));

                // SDK Utilities
                var dbUtils = new SDKDatabaseUtility();

                // Have we been asked to do anything special?
                this.RunAdditionalQueriesBeforeExport(dbUtils);

                // Record Ids Query
                var idQuery = this.AddCustomFiltersAndGenerateQuery(this.BuildIdQuery());
                // Custom filters are logged only when some exist, to keep routine runs quiet.
                if (Filters.Count > 0)
                    log.Debug(String.Format("Running custom export {0}", idQuery));
                // InCount starts as the number of ids and is lowered later for records skipped as
                // unchanged.
                InCount = dbUtils.RunSelectQuery(idQuery);
                var recordIds = dbUtils.GetDataSetFromLastSelectQuery().Tables[0].Rows;

                var tempRecordIds = new List<String>(recordIds.Count);
                for (int i = 0; i < recordIds.Count; i++)
                {
                    tempRecordIds.Add(recordIds[i][0].ToString());
                }
                // this may be the same as 'in count' as we believe so far that sage doesnt give 2 rows back from a distinct select
                int processCount = 0;
                // This empty record has no InternalId, so the first OutputCurrentRecord call
                // writes nothing.
                this.CurrentRecord = new TRecord();
                while (processCount < tempRecordIds.Count)
                {
                    // Cancelling stops between pages. Rows already written stay in the file, and
                    // the end tag is still written.
                    if (progress.Cancelled)
                        break;

                    // For example, 250 ids with a PageSize of 100 run as pages of 100, 100 and 50.
                    var idTake = tempRecordIds.Skip(processCount).Take(PageSize);

                    // Build & Run the record query
                    string recordQuery = BuildRecordQuery(idTake).GenerateQuery();
                    var currentCount = dbUtils.RunSelectQuery(recordQuery);
                    var recordDataSet = dbUtils.GetDataSetFromLastSelectQuery();

                    // Process the rows
                    for (int i = 0; i < currentCount; i++)
                    {
                        // Need to assume all external Ids have already been set up at the group level
                        ProcessRow(recordDataSet.Tables[0].Rows[i]);
                    }

                    // If PageSize is zero or negative, Take yields nothing, processCount never
                    // grows and the loop never ends.
                    processCount += idTake.Count();
                }

                // Write the last record out
                this.OutputCurrentRecord();

                _xmlWriter.WriteEndElement();
            }

            // Complete the progress
            if (!progress.Cancelled)
            {
                // The saved modified date moves forward only on an uncancelled run. A cancelled
                // run repeats its window next time.
                LastResult = InCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
                // Set the modified date for next time
                ExportSettings.DateTimeModified = _workingModifiedDate;
            }
            else
                LastResult = ResultCode.Cancelled;

            // Free the Serialiser
            _xmlSerializer = null;

            // Complete
            progress.Complete();
            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Filters are added to every where clause, so each alternative branch is restricted by
        /// them.
        /// </summary>
        private string AddCustomFiltersAndGenerateQuery(SelectQuery query)
        {
            // Make sure there's at least one where clause
            if (query.WhereClause.Count == 0)
                query.WhereClause.Add(new WhereClause());

            // Add the user defined filters to the where clause
            foreach (var whereClause in query.WhereClause)
                whereClause.Where.AddRange(this.Filters);

            // Generate the Query
            return query.GenerateQuery();
        }

        /// <summary>
        /// Returns an empty list for full exports. Otherwise it returns one clause matching records
        /// stamped later on the same day as DateTimeModified, or on any later day.
        /// </summary>
        protected List<WhereClause> BuildDateFilterWhereClause(string tableName)
        {
            // Filters
            var dateTimeClause = new List<WhereClause>();

            // Don't filter on date if we're exporting everything
            if (this.ExportSettings.ExportType != ExportTypeEnum.All)
            {
                // Building the date/time where clause carefully to avoid bracketing issues
                var newWhereClause = new WhereClause();

                // Any record that has been modified since our last date has the current date
                // and its time in the future (ie hasnt finished being modified yet)
                newWhereClause.Where.Add(new Where()
                {
                    FieldName = $"{tableName}.dtASDate",
                    Comparison = ComparisonEnum.Equal,
                    LiteralValue = true,
                    Value = $"\'{ExportSettings.DateTimeModified:yyyy-MM-dd}\'"
                });

                // If the date part is the same..
                newWhereClause.Where.Add(new Where()
                {
                    FieldName = $"{tableName}.tmASTime",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = $"\'1899-12-30 {ExportSettings.DateTimeModified:HH:mm:ss}\'",
                    LogicOperator = LogicOperatorEnum.Or
                });

                // ..and any record with a later modified date
                newWhereClause.Where.Add(new Where()
                {
                    FieldName = $"{tableName}.dtASDate",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = $"\'{ExportSettings.DateTimeModified:yyyy-MM-dd}\'"
                });

                dateTimeClause.Add(newWhereClause);
            }

            // Return it
            return dateTimeClause;
        }

        /// <summary>
        /// Builds an IN list. With quoting, single quotes inside ids are doubled, so ids a and O'B
        /// become 'a','O''B'. Without quoting, ids are joined bare, which only suits numeric keys.
        /// </summary>
        protected WhereClause BuildRecordIdFilter(string idField, IEnumerable<string> recordIds, bool quoteIdValues = false)
        {
            var whereClause = new WhereClause();

            if (quoteIdValues)
                recordIds = recordIds.Select(id => id?.Replace("\'", "\'\'"));
            var ids = String.Join(quoteIdValues ? "\',\'" : ",", recordIds);
            if (quoteIdValues)
                ids = "\'" + ids + "\'";

            whereClause.Where.Add(new Where()
            {
                FieldName = idField,
                Comparison = ComparisonEnum.In,
                LiteralValue = true,
                Value = ids
            });

            return whereClause;

        }

        /// <summary>
        /// Date and time are stored in separate columns. The date part of the first is joined to
        /// the time of day from the second. The result only ever moves the working date forward,
        /// and rows missing either value are ignored.
        /// </summary>
        protected void UpdateWorkingModifiedDate(DataRow row, string dateField, string timeField)
        {
            if (!row.IsNull(dateField) && !row.IsNull(timeField))
            {
                var dateValue = (DateTime)row[dateField];
                var timeValue = (DateTime)row[timeField];
                var dateValueForRow = dateValue.Add(timeValue.TimeOfDay);
                if (dateValueForRow > _workingModifiedDate)
                    this._workingModifiedDate = dateValueForRow;
            }
        }

        /// <summary>
        /// Writes CurrentRecord when it has an InternalId and either everything is exported or the
        /// change tracking reports it new or changed. Then it starts a fresh record either way.
        /// </summary>
        protected void OutputCurrentRecord()
        {
            if (this.CurrentRecord != null && !String.IsNullOrEmpty(this.CurrentRecord.InternalId))
            {
                if (this.ExportSettings.ExportType == ExportTypeEnum.All ||
                    Truth.HasChanged(this.CurrentRecord, this.CurrentRecord.InternalId, this.ExportSettings.ExportType == ExportTypeEnum.New, Parent.Id))
                {
                    // The external id is looked up before serialising, so the output carries the
                    // id kept by change tracking.
                    this.CurrentRecord.ExternalId = Truth.GetExternalId(this.CurrentRecord, this.CurrentRecord.InternalId, Parent.Id);
                    _xmlSerializer.Serialize(_xmlWriter, CurrentRecord);
                    OutCount++;
                }
                else
                    InCount--;
                // Make sure we have not exported more than we meant to (could happen if doing both Customer and deliveries)
                if (this.OutCount > this.InCount)
                    this.InCount = this.OutCount;

                // If we have output some records and its not a test, update the progress.
                if (RunTime.UIMode && OutCount > 0)
                    Parent.Progress.Update((int)(((double)this.OutCount / (double)this.InCount) * 100.0));
            }
            this.CurrentRecord = new TRecord();
        }
    }
}
