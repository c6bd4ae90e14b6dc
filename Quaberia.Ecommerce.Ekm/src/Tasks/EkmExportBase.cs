/*
 * Pages through one EKM resource and streams each record as XML into OutputFile under a single
 * root element. For each page RunEkmInternal picks one of three fetches: an "or" query over a
 * slice of Record IDs, a search with the combined subclass and user filters, or a plain paged Get.
 * Subclasses supply the resource name, an optional default filter and a per-record hook. While
 * writing, two fields track the latest modified and created dates seen, and after a normal run
 * these are saved into ExportSettings so the next new-or-modified export can filter from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Api;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    public abstract class EkmExportBase<TRecord, TExportSettings> : EkmBaseTask
        where TRecord : BaseEkmObject, new()
        where TExportSettings : BaseExportSettings, new()
    {
        /// <summary>
        /// Highest dates seen in the current run. They are reset to MinValue at the start of
        /// RunEkmInternal and raised only by UpdateCreatedAndModifiedDates.
        /// </summary>
        protected DateTime _maxModifiedDate;
        protected DateTime _maxCreatedDate;

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile
        {
            get;
            set;
        }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to download per page, the maximum is 20.")]
        public int PageSize
        {
            get;
            set;
        }
        
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TExportSettings ExportSettings
        {
            get;
            set;
        }

        [Category("Export Settings")]
        [DisplayName("Record IDs")]
        [Description("Export specific records by providing a comma separated list of IDs. This will override the Query and Export Settings.")]
        public QuaberiaObject RecordIds
        {
            get;
            set;
        }

        [Category("Export Settings")]
        [DisplayName("Query")]
        [Description("Specify an OData filter to return records matching specific criteria.")]
        public QuaberiaObject Query
        {
            get;
            set;
        }

        public EkmExportBase(string dataType)
        {
            // For ExportCustomers, which passes "customers", the default file is
            // "ekm_export_customers.xml".
            OutputFile = new QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, "ekm_export_" + dataType + ".xml");
            // The default matches the stated maximum. The value is passed to the API as it is,
            // both as the page size and as the size of each ID slice.
            PageSize = 20;
            ExportSettings = new TExportSettings();
            RecordIds = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
            Query = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Order of precedence: Record IDs override everything, otherwise the subclass query and
        /// the Query setting are combined with "and". A ConnectionException is rethrown to the base
        /// task, while any other error is logged and sets Fail.
        /// </summary>
        protected override QuaberiaObject RunEkmInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var result = new QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue);
            // Instance fields outlive a run, so they are reset here; otherwise a previous run's
            // dates could be saved again.
            _maxModifiedDate = DateTime.MinValue;
            _maxCreatedDate = DateTime.MinValue;

            XmlWriterSettings xmlWritterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // CloseOutput is true, so disposing the writer also closes this stream. Both are
            // disposed even when a ConnectionException is rethrown.
            using (var writeXmlStream = OutputFile.OpenWrite("Output File", false, null, true))
            {

                using (XmlWriter xmlWriter = XmlWriter.Create(writeXmlStream, xmlWritterSettings))
                {
                    WriteStartList(xmlWriter, typeof(TRecord));
                    var serializer = new XmlSerializer(typeof(TRecord));

                    // Starting at 1 makes the loop run at least once. The first response or the ID
                    // count then replaces it with the real total.
                    int totalPages = 1;
                    int pageNumber = 1;

                    // Null when Record IDs is unset. If every entry fails to parse the list is
                    // empty, and the query branch is used instead.
                    List<long> recordIds = ParseRecordIds();

                    //build the main query

                    string searchQuery = GetSearchQuery(input);
                    if (Query.HasValue)
                    {
                        if (!string.IsNullOrWhiteSpace(searchQuery))
                        {
                            // Each part is wrapped in brackets so an "or" inside either one cannot
                            // bind across the "and". A subclass filter "modified_date gt X" and
                            // Query "status eq 'a'" give "(modified_date gt X) and (status eq
                            // 'a')".
                            searchQuery = string.Format("({0}) and ({1})", searchQuery, Query);
                        }
                        else
                        {
                            searchQuery = (string)Query;
                        }
                    }

                    try
                    {
                        // Cancellation is checked only between pages, so the current page always
                        // finishes writing.
                        while (pageNumber <= totalPages && !progress.Cancelled)
                        {

                            EkmApiResponse<List<TRecord>> results;
                            //if there are any specific ids to export we need to build a full batch query
                            if (recordIds != null && recordIds.Count > 0)
                            {
                                // the query to pass to the api
                                var idsQuery = recordIds.Skip(PageSize * (pageNumber - 1)).Take(PageSize).Select(id => $"id eq {id}");
                                // With 45 IDs and PageSize 20, page 2 takes IDs 21 to 40. IDs 5
                                // and 7 alone give "id eq 5 or id eq 7".
                                var apiSearchQuery = string.Join(" or ", idsQuery);

                                // The ID query already limits the result to one page's slice, so
                                // the first page of its results is always requested.
                                results = Client.Search<TRecord>(GetResource(), apiSearchQuery, 1, PageSize);

                                // Counts the requested IDs, not the records returned, so progress
                                // can stop below 100 when IDs are missing.
                                InCount = recordIds.Count;

                                // Ceiling division. 45 IDs at 20 per page give (45 + 19) / 20 = 3
                                // pages.
                                totalPages = (recordIds.Count + PageSize - 1) / PageSize;
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(searchQuery))
                                {
                                    results = Client.Search<TRecord>(GetResource(), searchQuery, pageNumber, PageSize);
                                }
                                else
                                {
                                    results = Client.Get<TRecord>(GetResource(), pageNumber, PageSize);
                                }

                                // Both totals are refreshed from every response's metadata.
                                InCount = results.Meta.ItemsTotal;
                                totalPages = results.Meta.PagesTotal;
                            }

                            // Advanced before the records are written, so the next loop check
                            // compares the following page against totalPages.
                            pageNumber++;

                            foreach (TRecord record in results.Data)
                            {
                                if (record.Id.HasValue)
                                {
                                    // Looks up the external ID stored for this EKM ID under the
                                    // parent's ID, so exported records carry the IDs they were
                                    // imported with.
                                    record.ExternalId = RunTime.Truth.GetExternalId(record, record.Id.ToString(), Parent.Id);
                                }

                                //Sometimes we need to process a record further e.g. if there is multiple pages of results
                                ProcessRecord(record);

                                // Each record becomes one child element of the open root, reusing
                                // the serializer built for TRecord.
                                serializer.Serialize(xmlWriter, record);
                                OutCount++;

                                // Skipped when the total is zero to avoid dividing by zero. 10 of
                                // 40 records written gives 25.
                                if (InCount > 0)
                                    progress.Update((int)(((float)OutCount / (float)InCount) * 100));


                                UpdateCreatedAndModifiedDates(record);
                            }
                        }

                        // Reached only when the loop ends without an exception. A cancelled run is
                        // changed to Cancelled below.
                        LastResult = ResultCode.Success;
                        result = OutputFile.ToTaskReturnFile();
                    }
                    catch (ConnectionException)
                    {
                        // Rethrown so EkmBaseTask sends the connection failure report.
                        // WriteEndDocument is skipped on this path, but the using blocks still
                        // close the file.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }

                    // Also runs after a logged failure, so the file ends its root element with
                    // whatever records were written before the error.
                    xmlWriter.WriteEndDocument();
                }
            }

            // Dates are saved only when the run was not cancelled or limited to Record IDs. A failed
            // run still saves them, and if no record had dates they stay at MinValue.
            if (progress.Cancelled)
            {
                // Replaces the Success set inside the loop. The dates are not saved on this path.
                LastResult = ResultCode.Cancelled;
            }
            else if (!RecordIds.HasValue)
            {
                // Stored in local time. The subclasses' GetSearchQuery turns them back to UTC when
                // building the next filter.
                ExportSettings.SetDates(_maxModifiedDate.ToLocalTime(), _maxCreatedDate.ToLocalTime());
            }

            return result;
        }

        /// <summary>
        /// Resource path given to every Client call, for example "customers".
        /// </summary>
        protected abstract string GetResource();

        /// <summary>
        /// Allows the direct manipulation of a record
        /// </summary>
        /// <param name="record"></param>
        protected virtual void ProcessRecord(TRecord record) { }

        /// <summary>
        /// Allows a default query to be added to the base query that's built from the export settings
        /// </summary>
        /// <returns></returns>
        protected virtual string GetSearchQuery(QuaberiaObject input)
        {
            // Null means no default filter, so only Query, if set, narrows the export.
            return null;
        }

        #region Private Methods

        private void UpdateCreatedAndModifiedDates(TRecord record)
        {
            var modifiedDateTime = record.GetModifiedDate();
            // Records without a date are skipped, so a missing value never lowers the maximum.
            if (modifiedDateTime != null && modifiedDateTime > _maxModifiedDate)
            {
                _maxModifiedDate = (DateTime)modifiedDateTime;
            }

            var createdDateTime = record.GetCreatedDate();
            if (createdDateTime != null && createdDateTime > _maxCreatedDate)
            {
                _maxCreatedDate = (DateTime)createdDateTime;
            }
        }

        /// <summary>
        /// Accepts either a list value or a comma-separated string. "12, 34,,x" splits into "12", "
        /// 34" and "x" after empty entries are removed; the first two parse, since surrounding
        /// spaces are allowed, and "x" is logged and dropped, giving [12, 34].
        /// </summary>
        private List<long> ParseRecordIds()
        {
            if (RecordIds.HasValue)
            {
                List<long> ids = new List<long>();
                List<string> rawIds;

                if (RecordIds.Type == QuaberiaObjectType.ListValue)
                {
                    rawIds = (List<string>)RecordIds;
                }
                else
                {
                    string rawRecordIds = (string)RecordIds;
                    rawIds = new List<string>();
                    rawIds.AddRange(rawRecordIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                foreach (var item in rawIds)
                {
                    long result;
                    if (long.TryParse(item, out result))
                    {
                        ids.Add(result);
                    }
                    else
                    {
                        // A bad entry is logged to the parent's log and skipped; it does not fail
                        // the run.
                        Parent.Log.Error($"The ID '{item}' specified in the Record IDs setting is not a valid integer.");
                    }
                }

                return ids;
            }
            // Null tells RunEkmInternal that no IDs were given, so it uses the query or Get path.
            return null;
        }

        #endregion
    }
}
