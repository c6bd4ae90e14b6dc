/*
 * Exports WooCommerce records to an XML file in one of two ways: one request per ID from the
 * Record IDs setting, or page by page using the export type's date filter. Every fetched record
 * goes through ProcessRecord, which stamps an external id, serializes the record and may move the
 * working created and modified dates forward. The working dates start from DownloadSettings in
 * UTC. They are written back to DownloadSettings only after a paged run that was not cancelled,
 * while the request filters keep reading the unchanged settings for the whole run. Subclasses
 * supply the resource name and may add query parameters to each page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.WooCommerce.ApiClient.Objects;
using Quaberia.Ecommerce.WooCommerce.Settings;

namespace Quaberia.Ecommerce.WooCommerce
{
    /// <summary>
    /// L wraps a page of records, R wraps a single record and T is the record type.
    /// </summary>
    public abstract class WooCommerceBaseDownload<L, R, T> : WooCommerceBase where L : IListWrapper<T>, new() where R : IRecordWrapper<T>, new() where T : BaseObject
    {
        /// <summary>
        /// Running high-water marks set one second past the newest updated_at and created_at seen,
        /// held in UTC during a run.
        /// </summary>
        protected DateTime _workingModifiedDate;
        protected DateTime _workingCreatedDate;

        #region Properties

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Sent as filter[limit] on every paged request; it has no effect on per-ID requests.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to export per page.")]
        public int PageSize { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Setting")]
        [Description("Choose what records should be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DownloadSettings DownloadSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Meta Data")]
        [Description("Set to true to include resource meta data in the results returned.")]
        public bool DownloadMeta { get; set; }

        /// <summary>
        /// Either a list value or a comma separated string. Any value switches the run to per-ID
        /// requests and leaves the saved dates untouched.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Record IDs")]
        [Description("Enter a comma separated list of IDs of specific records to export. This will override the Export Settings.")]
        public QuaberiaObject RecordIds { get; set; }

        #endregion

        public WooCommerceBaseDownload(string defaultOutputFileName)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, defaultOutputFileName);
            PageSize = Consts.Default.PageSize;
            DownloadSettings = new DownloadSettings();
            DownloadMeta = false;
            RecordIds = new QuaberiaObject();
        }
        
        protected override QuaberiaObject RunWooCommerceInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // The working copies start at the saved filter dates, so if no record is newer the
            // saved dates are written back unchanged.
            _workingModifiedDate = DownloadSettings.DateModified.ToUniversalTime();
            _workingCreatedDate = DownloadSettings.DateCreated.ToUniversalTime();

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                                                      {
                                                          Indent = true,
                                                          Encoding = RunTime.DefaultEncoding,
                                                          CloseOutput = true, 
                                                          CheckCharacters = false
                                                      };


            // CloseOutput makes the XML writer close this stream when the writer is disposed.
            using (Stream outStream = OutputFile.OpenWrite("Output File"))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(outStream, xmlWriterSettings))
                {
                    WriteStartList(xmlWriter, typeof(L));

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    
                    RestRequest request = new RestRequest();
                    request.Resource = GetResource();

                    //Logic for specific records
                    if (RecordIds.HasValue)
                    {
                        // Invalid entries are dropped and logged, so InCount counts only the IDs
                        // that parsed.
                        var intIds = ParseIds();

                        InCount = intIds.Count;

                        if (DownloadMeta)
                        {
                            // Added once, because the same request is reused for every ID and only
                            // its resource changes.
                            request.AddQueryParameter("filter[meta]", "true");
                        }

                        for (int i = 0; i < intIds.Count && !progress.Cancelled; i++)
                        {
                            try
                            {
                                // With a resource of orders and ID 42, the request goes to
                                // orders/42.
                                request.Resource = $"{GetResource()}/{intIds[i]}";
                                var response = ApiClient.Execute<R>(request);

                                if (response != null)
                                {
                                    if (response.Data != null)
                                    {
                                        ProcessRecord(response.Data.GetRecord(), xmlWriter, xmlSerializer);

                                        
                                    }
                                    else
                                    {
                                        log.Error($"Failed to parse the response from WooCommerce.");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing ID is counted as an error and the loop moves on to the
                                // next ID. A response whose data did not parse is only logged and
                                // is not counted.
                                log.Error($"Failed to download record with ID {intIds[i]}", ex);
                                ErrorCount++;
                            }
                            // Uses the zero-based index, so with 4 IDs the updates are 0, 25, 50
                            // and 75.
                            progress.Update((int)((float)i / intIds.Count * 100));
                        }
                    }
                    //Normal paging logic
                    else
                    {
                        // Starts at 1 so that the first request is made. Each response then
                        // replaces it with the server's total page count.
                        int pages = 1;
                        
                        for (int i = 0; i < pages && !progress.Cancelled;)
                        {
                            // The request object is reused, so the previous page's query
                            // parameters are removed before the new ones are added.
                            while (request.Parameters.Count > 0)
                            {
                                request.Parameters.RemoveParameter(request.Parameters.First());
                            }

                            AddFilters(request, i, input);

                            var response = ApiClient.Execute<L>(request);
                            // Incremented before the response is checked, so a null response still
                            // moves on to the next page.
                            i++;

                            if (response != null)
                            {
                                // Both totals come from response headers. First throws if a header
                                // is missing, which ends the run through the base class's general
                                // catch with a Fail result.
                                InCount = int.Parse(response.Headers
                                    .First(p => p.Name.Equals("x-wc-total", StringComparison.CurrentCultureIgnoreCase))
                                    .Value.ToString());

                                pages = int.Parse(response.Headers.First(p =>
                                        p.Name.Equals("x-wc-totalpages", StringComparison.CurrentCultureIgnoreCase))
                                    .Value.ToString());

                                if (response.Data != null)
                                {
                                    foreach (var record in response.Data.AsList())
                                    {
                                        ProcessRecord(record, xmlWriter, xmlSerializer);
                                    }
                                }
                                else
                                {
                                    log.Error($"Failed to parse the response from WooCommerce.");
                                }

                                if (pages > 0)
                                {
                                    // After the 2nd of 5 pages, i is 2 and progress is 40.
                                    progress.Update((int)((float)i / pages * 100));
                                }

                            }
                        }


                        
                    }

                    // Closes the list and resource elements that WriteStartList opened.
                    xmlWriter.WriteEndDocument();
                }
            }

            if (progress.Cancelled)
            {
                LastResult = ResultCode.Cancelled;
            }
            else
            {
                // The date filters only move forward when a paged run completes, so a later run starts
                // after the newest record written.
                if (!RecordIds.HasValue)
                {
                    DownloadSettings.DateCreated = _workingCreatedDate.ToLocalTime();
                    DownloadSettings.DateModified = _workingModifiedDate.ToLocalTime();
                }
                
                // InCount is the server's total in paged mode, or the number of parsed IDs in
                // per-ID mode.
                if (InCount > 0)
                {
                    LastResult = ResultCode.SuccessData;
                }
                else
                {
                    LastResult = ResultCode.SuccessNoData;
                }
            }

            return OutputFile.ToTaskReturnFile();
        }

        private void ProcessRecord(T record, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
        {
            if (record.id.HasValue)
            {
                // Looks up an external id for this record's WooCommerce id under the parent's id
                // and sets it on the record before it is serialized.
                record.external_id = RunTime.Truth.GetExternalId(record, record.id.ToString(), Parent.Id);
            }

            xmlSerializer.Serialize(xmlWriter, record);
            OutCount++;

            // Each serialized record counts towards OutCount and may move the working dates
            // forward.
            UpdateCreatedAndModifiedDates(record);
        }

        /// <summary>
        /// Override to append query parameters to each paged request after the standard filters.
        /// They are not added to per-ID requests.
        /// </summary>
        protected virtual List<Parameter> GetAdditionalParameters(QuaberiaObject input)
        {
            return new List<Parameter>();
        }

        #region Private Methods

        private void AddFilters(RestRequest request, int pagesDownloaded, QuaberiaObject input)
        {
            request.AddQueryParameter("filter[limit]", PageSize);
            // The page number is one-based, so pagesDownloaded 0 requests page 1.
            request.AddQueryParameter("page", pagesDownloaded+1);
            
            // The filters read the saved settings rather than the working dates, so every page of
            // a run uses the same lower bound. Any other export type adds no date filter.
            switch (DownloadSettings.ExportType)
            {
                case ExportTypeEnum.Modified:
                    // Sent in UTC as yyyy-MM-ddTHH:mm:ssZ using the invariant culture.
                    request.AddQueryParameter("filter[updated_at_min]", DownloadSettings.DateModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case ExportTypeEnum.New:
                    request.AddQueryParameter("filter[created_at_min]", DownloadSettings.DateCreated.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
                    break;
            }

            if (DownloadMeta)
            {
                request.AddQueryParameter("filter[meta]", "true");
            }

            request.Parameters.AddParameters(GetAdditionalParameters(input));
        }

        /// <summary>
        /// Only ever raises the working dates; it never lowers them.
        /// </summary>
        protected virtual void UpdateCreatedAndModifiedDates(T record)
        {
            //Work out the new last modified date
            if (record.updated_at.HasValue && record.updated_at.Value > _workingModifiedDate)
            {
                // One second is added so the next run's minimum filter leaves out the newest
                // record already written. For example, updated_at 10:15:30 gives 10:15:31.
                _workingModifiedDate = record.updated_at.Value.AddSeconds(1);
            }

            //Work out the new last created date
            if (record.created_at.HasValue && record.created_at.Value > _workingCreatedDate)
            {
                _workingCreatedDate = record.created_at.Value.AddSeconds(1);
            }
        }

        private List<int> ParseIds()
        {
            List<int> returnList = new List<int>();
            List<string> idList;

            // A list value is used as it is. Any other value is cast to a string and split on
            // commas, with empty entries dropped.
            if (RecordIds.Type == QuaberiaObjectType.ListValue)
            {
                idList = (List<string>)RecordIds;
            }
            else
            {
                var strIds = (string)RecordIds;
                idList = new List<string>();
                idList.AddRange(strIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (var id in idList)
            {
                // int.TryParse accepts surrounding whitespace, so "12, abc,,7" yields 12 and 7 and
                // logs an error for ' abc'.
                if (int.TryParse(id, out int intId))
                {
                    returnList.Add(intId);
                }
                else
                {
                    Parent.Log.Error(string.Format("The ID '{0}' specified in the Record IDs setting is not a valid integer.", id));
                }
            }


            return returnList;
        }

        #endregion
    }
}
