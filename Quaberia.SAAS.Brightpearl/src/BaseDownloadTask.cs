using ExportTypeEnum = Quaberia.SAAS.Brightpearl.Objects.ExportTypeEnum;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Interfaces;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl
{
    /// <summary>
    /// Download flow: find matching record ids (or use the given ID set), fetch them in ID-range
    /// pages, stream them as XML and advance the created/updated watermarks.
    /// </summary>
    public abstract class BaseDownloadTask<T> : BaseBrightpearlTask
        where T : BaseRecord, IHasId
    {
        /// <summary>
        /// Created per run and cleared afterwards; ProcessAndSerializeRecords relies on it being
        /// set.
        /// </summary>
        private XmlSerializer _serializer;

        /// <summary>
        /// Highest createdOn/updatedOn seen so far in UTC, written back to the settings only when
        /// the run is not cancelled.
        /// </summary>
        private DateTime _workingCreatedOn;
        private DateTime _workingUpdatedOn;

        /// <summary>
        /// Progress 0..20 covers searching and 20..100 covers fetching pages.
        /// </summary>
        private const int SearchProgress = 20;    // Percentage allocated to searching for records

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Details")]
        [Description("Set to true to export related data for each record.")]
        public bool DownloadDetails { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings DownloadSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filter")]
        [Description("Specify criteria for the export, e.g. firstName=John. Use the list option to specify multiple criteria.")]
        public QuaberiaObject Filter { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("ID Set")]
        [Description("Specify the record IDs to export, e.g. 1,3,5-8. Note that they must be in numerical order.")]
        public QuaberiaObject IdSet { get; set; }

        public BaseDownloadTask(string defaultOutputFile)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFile);
            
            DownloadDetails = false;
            DownloadSettings = new ExportSettings();
            Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            IdSet = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected abstract string GetIdFieldName();
        protected abstract ServiceEnum GetService();
        protected abstract string GetResourcePath();

        protected override QuaberiaObject RunBrightpearlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var service = GetService();
            var resourcePath = GetResourcePath();

            // Track the created/modified timestamps in UTC
            _workingCreatedOn = DownloadSettings.DateTimeCreated.ToUniversalTime();
            _workingUpdatedOn = DownloadSettings.DateTimeModified.ToUniversalTime();

            _serializer = new XmlSerializer(typeof(T));
            var settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var outputStream = OutputFile.OpenWrite("Output File"))
            using (var xmlWriter = XmlWriter.Create(outputStream, settings))
            {
                // Write XML root
                WriteStartArray(xmlWriter, typeof(T));

                if (IdSet.HasValue)
                {
                    // Export records by specified ID range 
                    GetPagedRecords(service, resourcePath, idSet: (string)IdSet, xmlWriter: xmlWriter);
                    // No search happens on this path, so the count read is the count written.
                    InCount = OutCount;
                }
                else
                {
                    // Export records by search filters (i.e. timestamps provided in task settings)
                    var searchResponse = SearchRecords(service, resourcePath);
                    // This count may be reduced during the merge of New and Modified results when
                    // ExportType is Modified.
                    InCount = searchResponse.metaData.resultsAvailable;

                    if (InCount > 0 && !Parent.Progress.Cancelled)
                    {
                        var ids = SearchResponseHelper.GetRecordIds(searchResponse, GetIdFieldName());
                        var idSet = IdSetHelper.BuildIdSet(ids);

                        // Above 200 records the ID set is handed to the Options call, which splits
                        // it into several URIs; at 200 or fewer a single request with the full ID
                        // set is used.
                        if (InCount > Consts.Api.GetPageSize)
                        {
                            // Couldn't use ID range as it would exceed the length of the query string, so instead we need to perform multiple
                            // queries, paginated by ID range
                            GetPagedRecords(service, resourcePath, idSet, xmlWriter);
                        }
                        else
                        {
                            // Unlikely to have over 200 results using the timestamp filters, but just in case, here we call the records using our
                            // ID range
                            var uri = $"{resourcePath}/{idSet}";

                            var queryString = GetQueryString();
                            if (!(string.IsNullOrEmpty(queryString)))
                            {
                                uri += "?" + queryString;
                            }

                            // Export records
                            var records = ApiClient.Get<T>(service, uri);
                            ProcessAndSerializeRecords(records, xmlWriter);
                        }
                    }
                }
            }

            _serializer = null;

            // The watermarks are not saved on cancel, so the next run searches from the same
            // timestamps.
            if (Parent.Progress.Cancelled)
            {
                // If the task was cancelled we want the next run to use the same timestamps so we don't miss any records
                LastResult = ResultCode.Cancelled;
            }
            else
            {
                // Update the download settings so future exports can use modified date as "last run" date (i.e. so don't need to manually
                // set modified date in the task settings)
                DownloadSettings.DateTimeCreated = _workingCreatedOn.ToLocalTime();
                DownloadSettings.DateTimeModified = _workingUpdatedOn.ToLocalTime();

                // Reset is used when nothing matched, so an empty scheduled run is not reported as
                // a failure.
                if (InCount > 0)
                {
                    LastResult = ResultCode.Success;
                }
                else
                {
                    // No new/modified records found during the export, which is not strictly an error (especially if the task is to be run
                    // on a schedule) so we want the aux file to reset
                    LastResult = ResultCode.NoRecordsProcessed;
                }
            }

            return OutputFile.ToTaskReturnFile();
        }

        protected virtual void GetRelatedData(List<T> records) { }

        protected virtual void ProcessRecords(List<T> records) { }

        protected virtual void ProcessRecord(T record) { }

        private void GetPagedRecords(ServiceEnum service, string resourceName, string idSet, XmlWriter xmlWriter)
        {
            // Options returns the list of GET URIs that together cover idSet; each one is fetched
            // and written in turn.
            var or = ApiClient.Options(service, resourceName, idSet);

            for (int i = 0; i < or.getUris.Count; i++)
            {
                if (Parent.Progress.Cancelled)
                    break;

                var uri = or.getUris[i].TrimStart('/');

                var queryString = GetQueryString();
                if (!string.IsNullOrEmpty(queryString))
                {
                    uri += "?" + queryString;
                }

                var records = ApiClient.Get<T>(service, uri);
                ProcessAndSerializeRecords(records, xmlWriter);
                // Uses the index before increment, so the last page reports just under 100.
                Parent.Progress.Update(GetRelativeProgress(i, or.getUris.Count, SearchProgress, 100));
            }
        }

        private void ProcessAndSerializeRecords(List<T> records, XmlWriter xmlWriter)
        {
            // GetRelatedData runs on the whole page before any per-record processing.
            if (DownloadDetails)
            {
                // Some Brightpearl APIs return different data when details are requested vs listing records, so we need to
                // get any related information on a separate query
                GetRelatedData(records);
            }

            // Do any post processing
            ProcessRecords(records);

            foreach (var record in records)
            {
                if (Parent.Progress.Cancelled)
                    break;

                // Restores the externalId recorded by earlier uploads through this parent task, if
                // there is one.
                if (record.id.HasValue)
                    record.externalId = RunTime.Truth.GetExternalId(record, record.id.Value.ToString(), Parent.Id);

                ProcessRecord(record);

                _serializer.Serialize(xmlWriter, record);
                OutCount++;

                // Update the download timestamps
                if (record.createdOn.HasValue && record.createdOn.Value.ToUniversalTime() > _workingCreatedOn)
                    _workingCreatedOn = record.createdOn.Value.ToUniversalTime();

                if (record.updatedOn.HasValue && record.updatedOn.Value.ToUniversalTime() > _workingUpdatedOn)
                    _workingUpdatedOn = record.updatedOn.Value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Collects distinct non-null related ids from the records and fetches them in one lookup
        /// call; select is evaluated several times per record.
        /// </summary>
        protected List<TRelated> GetRelatedData<TLookup, TRelated>(List<T> records, BaseLookupHelper<TRelated, TLookup> lookup, Func<T, TRelated> select)
            where TRelated : IHasId, new()
        {
            var ids = records.Where(r => select(r) != null && select(r).id.HasValue).Select(r => select(r).id.Value).Distinct().ToList();
            return lookup.GetRecords(ids);
        }

        // Search methods
        private SearchResponse SearchRecords(ServiceEnum service, string resourceName)
        {
            var searchResponse = SearchRecords(service, resourceName, DownloadSettings.ExportType);

            // A Modified export runs a second search for New records too, because the export also
            // picks up records created since DateTimeCreated.
            if (DownloadSettings.ExportType == ExportTypeEnum.Modified)
            {
                // Combine new and modified records
                var modifiedSearchResponse = SearchRecords(service, resourceName, ExportTypeEnum.New);

                searchResponse.results.AddRange(modifiedSearchResponse.results);

                // Need to fix result count as it will include duplicates
                searchResponse.metaData.resultsAvailable = SearchResponseHelper.GetRecordIds(searchResponse, GetIdFieldName()).Count;
            }

            return searchResponse;
        }

        private SearchResponse SearchRecords(ServiceEnum service, string resourceName, ExportTypeEnum exportType)
        {
            var pageNumber = 1;
            var queryString = GetQueryString(exportType, pageNumber);

            var searchResponse = ApiClient.Search(service, resourceName, queryString);

            // Search is limited to 500 records per page and response doesn't include details, so
            // for now loop through 500 records at a time until all done
            var pageTotal = (searchResponse.metaData.resultsAvailable / Consts.Api.SearchPageSize) + 1;
            Parent.Progress.Update(GetRelativeProgress(pageNumber, pageTotal, 0, SearchProgress));

            // Pages are requested until lastResult reaches resultsAvailable, or until a page
            // does not advance lastResult.
            while (searchResponse.metaData.lastResult < searchResponse.metaData.resultsAvailable)
            {
                if (Parent.Progress.Cancelled)
                    break;

                // Get the next page
                pageNumber++;
                queryString = GetQueryString(exportType, pageNumber);

                var moreSearchResponse = ApiClient.Search(service, resourceName, queryString);
                if (moreSearchResponse.metaData.lastResult <= searchResponse.metaData.lastResult)
                    break;

                searchResponse.results.AddRange(moreSearchResponse.results);
                searchResponse.metaData.lastResult = moreSearchResponse.metaData.lastResult;
                
                Parent.Progress.Update(GetRelativeProgress(pageNumber, pageTotal, 0, SearchProgress));
            }

            return searchResponse;
        }

        private string GetQueryString(ExportTypeEnum exportType, int pageNumber)
        {
            var searchFilters = GetFilters(exportType);
            searchFilters.Add($"pageSize={Consts.Api.SearchPageSize}");
            // firstResult is 1-based: page 1 gives 1 and page 3 gives 1001.
            searchFilters.Add($"firstResult={((pageNumber - 1) * Consts.Api.SearchPageSize) + 1}");

            return string.Join("&", searchFilters);
        }

        protected virtual List<string> GetFilters(ExportTypeEnum exportType)
        {
            var result = new List<string>();

            if (exportType == ExportTypeEnum.Modified)
            {
                // The trailing slash makes this an open range from the given time onwards. The
                // setting is formatted as stored (local time), with no offset.
                result.Add($"updatedOn={DownloadSettings.DateTimeModified.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}/");
            }
            else if (exportType == ExportTypeEnum.New)
            {
                result.Add($"createdOn={DownloadSettings.DateTimeCreated.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}/");
            }

            if (Filter.HasValue)
            {
                if (Filter.Type == QuaberiaObjectType.ListValue)
                {
                    // Each list entry becomes one key=value term joined by '&'.
                    result.AddRange((List<string>)Filter);
                }
                else
                {
                    // Simple string query
                    result.Add((string)Filter);
                }
            }

            return result;
        }

        /// <summary>
        /// Extra query appended to record GET requests; null or empty adds nothing.
        /// </summary>
        protected virtual string GetQueryString()
        {
            return null;
        }
    }
}
