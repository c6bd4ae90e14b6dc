/*
 * Downloads every record of one Magento REST resource page by page and writes them to the output
 * file as one XML list. RunMagentoInternal opens the file, writes the root element, then drives
 * the lazy ListRecords iterator and serializes each record as it arrives, so API requests happen
 * while the file is open. ListRecords builds each request from GetSearchCriteria and the
 * subclass's GetResource, derives the page count from total_count, and passes every item to
 * ProcessRecord before yielding it. The final result code depends on cancellation and on InCount.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using ComponentModel = System.ComponentModel;
using TypeConverter = Quaberia.Ecommerce.MagentoV2.TypeConverters;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using System.Xml;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    public abstract class BaseMagentoV2DownloadTask<T> : BaseMagentoV2Task where T : BaseMagentoObject
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the downloaded records to.")]
        public QuaberiaObject OutputFile { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to download per page.")]
        public int PageSize { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Filter Groups")]
        [Description("The filtering to apply to the records. Groups are combined using AND, filters are combined using OR.")]
        [ComponentModel.TypeConverter(typeof(TypeConverter.FilterGroupListConverter))]
        [System.Xml.Serialization.XmlArray(IsNullable = true)]
        public List<FilterGroup> FilterGroups { get; set; }

        /// <summary>
        /// Overridden to show the store code under Export Settings. The constructor below sets it
        /// to "default", replacing the empty value the base constructor assigned.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Store View Code")]
        [Description("The Magento store view code to perform the API calls against.")]
        public override QuaberiaObject StoreCode { get; set; }

        public BaseMagentoV2DownloadTask(string defaultOutputFileName)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFileName);
            PageSize = Consts.Default.PageSize;
            FilterGroups = new List<FilterGroup>();
            StoreCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "default");
        }

        protected abstract string GetResource();

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // CloseOutput makes disposing the XmlWriter close the file stream too. CheckCharacters
            // = false lets characters outside the XML range through instead of throwing
            // mid-download.
            var settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = Core.RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var stream = OutputFile.OpenWrite("Output File"))
            {
                using (var xmlWriter = XmlWriter.Create(stream, settings))
                {
                    // The root is named as XmlSerializer names a List<T>, e.g. ArrayOfOrder for a
                    // record type named Order, so the file has the shape of a serialized list.
                    // Each Serialize call below writes one record as a child element.
                    WriteStartList(xmlWriter, typeof(T));
                    var serializer = new XmlSerializer(typeof(T));

                    var criteria = GetSearchCriteria();
                    // ListRecords is an iterator, so each page is requested only when this loop
                    // needs more records. An exception from the API propagates out of both using
                    // blocks to RunInternal.
                    foreach (var record in ListRecords(criteria, log, progress))
                    {
                        serializer.Serialize(xmlWriter, record);
                    }

                    // WriteEndDocument closes the root element opened by WriteStartList.
                    xmlWriter.WriteEndDocument();
                }
            }

            // Cancelled takes precedence. Otherwise InCount, the total_count from the last
            // response, decides between Success and SuccessNoData, so an empty result set is
            // reported distinctly.
            if (progress.Cancelled)
            {
                LastResult = ResultCode.Cancelled;
            }
            else if (InCount > 0)
            {
                LastResult = ResultCode.Success;
            }
            else
            {
                LastResult = ResultCode.SuccessNoData;
            }

            return OutputFile.ToTaskReturnFile();
        }
        /// <summary>
        /// Subclasses add filter groups to the list returned here, which is the list CloneList
        /// returns rather than FilterGroups itself.
        /// </summary>
        protected virtual SearchCriteria GetSearchCriteria()
        {
            return new SearchCriteria
            {
                page_size = PageSize,
                filter_groups = FilterGroups.CloneList()
            };
        }

        /// <summary>
        /// Hook called once per record just before it is yielded. It is empty here; the
        /// date-filterable task overrides it to track timestamps.
        /// </summary>
        protected internal virtual void ProcessRecord(T record)
        {

        }

        protected internal virtual IEnumerable<T> ListRecords(SearchCriteria criteria, ILog log, IProgress progress)
        {
            // pagesToDownload starts at 1 so that the do-while sends at least one request. It is
            // then recomputed from each response's total_count.
            var pagesToDownload = 1;
            var currentPage = 1;

            if (criteria.filter_groups.Count > 0)
            {
                log.Debug($"Downloading records where {criteria.ToString(false)}");
            }

            do
            {
                // The same criteria object is reused for every request, with only current_page
                // changed.
                criteria.current_page = currentPage;

                var request = new MagentoRestRequest();
                request.Resource = GetResource();
                request.AddSearchCriteria(criteria);

                var response = ApiClient.Execute<ListResponse<T>>(request);

                if (response != null)
                {
                    if (response.Data != null)
                    {
                        // Ceiling division: total_count 250 with PageSize 100 gives 250 % 100 =
                        // 50, so 2 + 1 = 3 pages, while 200 gives exactly 2. A total of 0 gives 0
                        // pages and ends the loop after the first request.
                        InCount = response.Data.total_count;
                        pagesToDownload = (InCount % PageSize == 0) ? (InCount / PageSize) : (InCount / PageSize) + 1;

                        if (response.Data.items != null)
                        {
                            foreach (var item in response.Data.items)
                            {
                                // Cancellation is checked per item. yield break ends the iterator
                                // at once, so the rest of the page is neither counted nor written.
                                if (!progress.Cancelled)
                                {
                                    if (item is IUniqueIdObject iUniqueObject)
                                    {
                                        // Items that carry a unique id get an external_id, looked
                                        // up through the runtime with the parent's Id.
                                        item.external_id = Core.RunTime.Truth.GetExternalId(item, iUniqueObject.unique_id, Parent.Id);
                                    }

                                    // OutCount counts the records actually yielded, while InCount
                                    // holds the total reported by the server.
                                    OutCount++;
                                    ProcessRecord(item);
                                    yield return item;
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Null Data means the body was not deserialized. RestSharp's
                        // ErrorException is rethrown if present; otherwise the raw content goes
                        // into the message.
                        if (response.ErrorException != null)
                        {
                            throw response.ErrorException;
                        }
                        else
                        {
                            throw new Exception("Failed to parse the response from the Magento API." + Environment.NewLine + response.Content);
                        }
                    }

                    if (pagesToDownload > 0)
                    {
                        // Progress is the share of pages done: page 1 of 3 gives (1 / 3) * 100 =
                        // 33.3, cast to 33. The update is skipped when there are 0 pages.
                        progress.Update((int)(((float)currentPage / (float)pagesToDownload) * 100));
                    }
                }
                else
                {
                    throw new System.Exception("An unexpected error has occurred. Unable to determine the response from the Magento API");
                }

                currentPage++;
            }
            while (currentPage <= pagesToDownload && !progress.Cancelled);
        }

        /// <summary>
        /// Applies when ShouldUpgrade flags the saved settings against version 2.16. Each filter's
        /// lowercase field and value are copied into the Field and Value properties as static
        /// QuaberiaObject values. Null or empty group and filter lists are skipped.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            Version v216 = new Version("2.16");

            if (ShouldUpgrade(serializedVersion, v216))
            {
                if (FilterGroups != null && FilterGroups.Count > 0)
                {
                    foreach (var group in FilterGroups)
                    {
                        if (group.filters != null && group.filters.Count > 0)
                        {
                            foreach (var filter in group.filters)
                            {
                                filter.Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, filter.field);
                                filter.Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, filter.value);
                            }
                        }
                    }
                }
            }
        }
    }
}
