/*
 * Exports QuickBooks Online entities of type T to an XML file one page at a time.
 * RunQuickBooksInternal opens the output and writes an ArrayOf root element. It then calls
 * GetRecords for each page and passes the result to ProcessRecords, which serializes each record
 * inside a Record<T> together with an external id. GetRecords combines the user's Filter with a
 * date condition taken from ExportSettings, or calls FindAll when neither is set. The two working
 * dates are shared by the run and ProcessRecords: they track the newest create and update times
 * seen, and are written back to ExportSettings only when the run is not cancelled.
 */
#region Using Directives

using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.QuickBooksOnline.Objects;

#endregion

namespace Quaberia.SAAS.QuickBooksOnline
{
    public abstract class BaseDownloadTask<T> : BaseQuickBooksOnlineTask where T : IntuitEntity, IEntity, new()
    {
        #region Member Variables

        /// <summary>
        /// Newest LastUpdatedTime seen so far, kept in UTC. It is seeded from ExportSettings at the
        /// start of each run and raised by ProcessRecords.
        /// </summary>
        private DateTime _workingModifiedDate;

        private DateTime _workingCreatedDate;

        /// <summary>
        /// Built anew on every run from the Context that the base class connects before calling
        /// RunQuickBooksInternal.
        /// </summary>
        private QueryService<T> _queryService;

        #endregion

        #region Constructors

        public BaseDownloadTask(string dataType) : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"quickbooks_online_export_{dataType}.xml");
            Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportSettings = new ExportSettings();
            PageSize = 100;
        }

        #endregion

        #region Properties

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filter")]
        [Description("The criteria to use to filter the records (e.g. Active = true AND Type = 'Inventory').")]
        public QuaberiaObject Filter { get; set; }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The maximum number of records in each batch read from QuickBooks. Increasing this will speed up the export but use more memory.")]
        public int PageSize { get; set; }

        #endregion

        #region Protected Methods

        protected override QuaberiaObject RunQuickBooksInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            // GetRecords reads ExportSettings directly, not these working copies. So the date
            // condition stays the same for every page of a run, even as these values advance.
            _workingModifiedDate = ExportSettings.DateTimeModified.ToUniversalTime();
            _workingCreatedDate =  ExportSettings.DateTimeCreated.ToUniversalTime();

            _queryService = new QueryService<T>(Context);

            var xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = Core.RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false // Allow control characters to be written
            };

            using (var outputFile = OutputFile.OpenWrite("Output File", false, null, true))
            {
                using (var xmlWriter = XmlWriter.Create(outputFile, xmlWriterSettings))
                {
                    var xmlSerializer = new XmlSerializer(typeof(Record<T>));

                    WriteStartList(xmlWriter, typeof(T));
                    
                    IEnumerable<T> records;

                    // Zero-based page index; GetRecords turns it into a one-based StartPosition.
                    var page = 0;

                    do
                    {
                        // Cancellation is checked before each page. Breaking out still falls
                        // through to close the root element and the file.
                        if (progress.Cancelled) break;

                        log.Debug($"Downloading page {page + 1} of results");

                        records = GetRecords(page);

                        ProcessRecords(records, xmlWriter, xmlSerializer);

                        // A page shorter than PageSize ends the loop. A full page always triggers
                        // one more request, which may come back empty.
                        page++;

                    } while (records.Count() >= PageSize);

                    // Closes the ArrayOf element opened by WriteStartList.
                    xmlWriter.WriteEndElement();
                }
            }

            if (!progress.Cancelled)
            {
                LastResult = ResultCode.Success;

                // Saved back only on success, so a cancelled run leaves the old dates and the next
                // New or Modified export covers the same range again.
                ExportSettings.DateTimeModified = _workingModifiedDate.ToLocalTime();
                ExportSettings.DateTimeCreated = _workingCreatedDate.ToLocalTime();
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            return OutputFile.ToTaskReturnFile();
        }

        private ReadOnlyCollection<T> GetRecords(int page)
        {
            // Example: page 2 with PageSize 100 gives StartPosition 201.
            var pageStartNumber = (page * PageSize) + 1;
            var queryFilter = (string)Filter;
            var dateFilter = string.Empty;

            // Export types other than New and Modified leave dateFilter empty, so only the user
            // filter applies.
            switch (ExportSettings.ExportType)
            {
                case ExportTypeEnum.New:
                    dateFilter = "MetaData.CreateTime > '{0}Z'";
                    // The "s" format has no zone or fractional seconds, so the literal Z marks the
                    // value as UTC. The strict > excludes records stamped exactly at the saved
                    // time.
                    dateFilter = string.Format(dateFilter, ExportSettings.DateTimeCreated.ToUniversalTime().ToString("s"));
                    break;
                case ExportTypeEnum.Modified:
                    dateFilter = "MetaData.LastUpdatedTime > '{0}Z'";
                    dateFilter = string.Format(dateFilter, ExportSettings.DateTimeModified.ToUniversalTime().ToString("s"));
                    break;
            }

            var dateFilterSet = !string.IsNullOrEmpty(dateFilter);
            var queryFilterSet = !string.IsNullOrEmpty(queryFilter);

            if (dateFilterSet || queryFilterSet)
            {
                string where;

                if (dateFilterSet && !queryFilterSet)
                {
                    where = dateFilter;
                }
                else if (!dateFilterSet && queryFilterSet)
                {
                    where = queryFilter;
                }
                else
                {
                    where = $"{queryFilter} AND {dateFilter}";
                }

                // Example for Customer with both filters set: Select * From Customer Where Active
                // = true AND MetaData.CreateTime > '…Z' StartPosition 1 MaxResults 100.
                var intuitQuery = $"Select * From {typeof(T).Name} Where {where} StartPosition {pageStartNumber} MaxResults {PageSize}";

                return _queryService.ExecuteIdsQuery(intuitQuery);
            }
            else
            {
                // With no WHERE clause, FindAll on a blank T pages with the same StartPosition and
                // PageSize.
                return DataService.FindAll(new T(), pageStartNumber, PageSize);
            }
        }

        private void ProcessRecords(IEnumerable<T> records, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
        {
            // Counts the whole page, even if cancellation stops the loop below partway through it.
            InCount += records.Count();

            foreach (var record in records)
            {
                // Reads cancellation from Parent.Progress rather than from the progress argument
                // of the run.
                if (Parent.Progress.Cancelled) return;

                // Keeps the maximum in UTC, so the saved date becomes the newest time exported.
                if (record.MetaData.LastUpdatedTime.ToUniversalTime() > _workingModifiedDate)
                {
                    _workingModifiedDate = record.MetaData.LastUpdatedTime.ToUniversalTime();
                }

                if (record.MetaData.CreateTime.ToUniversalTime() > _workingCreatedDate)
                {
                    _workingCreatedDate = record.MetaData.CreateTime.ToUniversalTime();
                }

                // Subclass hook that runs before serialization, so any changes it makes appear in
                // the output file.
                ProcessRecord(record);

                var xmlStruct = new Record<T>
                {
                    Data = record,
                    ExternalId = Core.RunTime.Truth.GetExternalId(record, record.Id, Parent.Id)
                };

                xmlSerializer.Serialize(xmlWriter, xmlStruct);

                OutCount++;
            }
        }

        /// <summary>
        /// No-op by default.
        /// </summary>
        public virtual void ProcessRecord(T record)
        {
        }

        #endregion
    }
}
