/*
 * Exports records of one Shopify record type to an XML file. It works either by walking the API's
 * paged results or by fetching an explicit set of IDs in batches of PageSize. RunShopifyInternal
 * opens the output and writes the list start, then picks a path by whether RecordIds has a value;
 * after that it ends the document and sets LastResult from cancellation and OutCount. Subclasses
 * supply GetRecords for the first page and GetRecordsById for each ID batch. They may override
 * CountRecords to enable page totals and percentage progress, and ProcessRecords and
 * ProcessRecord, which see each batch and then each record before it is serialized.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Extensions;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    /// <summary>
    /// TRecord needs a parameterless constructor because it is serialized with XmlSerializer; TList
    /// is the page response type, and its Values are the records written out.
    /// </summary>
    public abstract class BaseDownloadTask<TRecord, TList> : BaseShopifyTask where TRecord : BaseShopifyObject, new()
                                                                              where TList : BaseListResponse<TRecord>, new()
    {
        #region Quaberia object properties

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to export per page.")]
        public int PageSize { get; set; }

        [Category("Export Settings")]
        [DisplayName("Record IDs")]
        [Description("To export specific records from Shopify, enter an ID or comma separated list of IDs. This will override all other export settings.")]
        public QuaberiaObject RecordIds { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// dataType only shapes the default output file name; for example "orders" gives
        /// shopify_export_orders.xml.
        /// </summary>
        public BaseDownloadTask(string dataType)
        {
            PageSize = Consts.Api.ResultsPerPage;
            RecordIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shopify_export_{dataType}.xml");
        }

        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            XmlWriterSettings outputSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false,
            };

            // Both the stream and the writer are disposed at the end of the block, and CloseOutput
            // makes the writer close the stream as well; WriteEndDocument closes whatever elements
            // are still open, so the list started here is always ended.
            using (Stream outputStream = OutputFile.OpenWrite("Output File"))
            using (XmlWriter outputXmlWriter = XmlWriter.Create(outputStream, outputSettings))
            {
                WriteStartList(outputXmlWriter, typeof(TRecord));

                // A non-empty Record IDs setting replaces the paged export entirely rather than
                // filtering it.
                if (RecordIds.HasValue)
                {
                    DownloadRecordsById(outputXmlWriter);
                }
                else
                {
                    DownloadRecords(outputXmlWriter);
                }

                outputXmlWriter.WriteEndDocument();
            }

            // Cancellation is checked only after the file has been ended and closed, so a
            // cancelled run still leaves the records written so far in the file, but reports Fail.
            if (progress.Cancelled)
            {
                LastResult = ResultCode.Fail;
            }
            else
            {
                // A run that wrote nothing reports SuccessNoData rather than Success.
                LastResult = (OutCount > 0) ? ResultCode.Success : ResultCode.SuccessNoData;
            }

            progress.Complete();

            return OutputFile.ToTaskReturnFile();
        }

        private void DownloadRecords(XmlWriter outputXmlWriter)
        {
            // Counting runs only in UI mode; otherwise inCount stays null, page totals and
            // percentage progress are skipped, and pageCount stays at -1 to mean unknown.
            int? inCount = RunTime.UIMode ? CountRecords() : null;
            int pageCount = -1;

            // If the count operation is supported, determine the number of pages
            if (inCount.HasValue)
            {
                InCount = inCount.Value;

                // Ceiling division: 250 records with PageSize 100 give 2 full pages plus a
                // remainder of 50, so pageCount becomes 3.
                pageCount = inCount.Value/PageSize;
                if (inCount.Value % PageSize != 0)
                {
                    pageCount++;
                }

                Parent.Log.Debug($"Found {pageCount} page(s) of results", LogLevelEnum.Task);
            }

            // Don't proceed if we know for certain there are no results
            if (pageCount == 0)
                return;

            // These variables support paging through result sets
            bool more = true;
            int pageNum = 1;
            // While nextLink is null the first page has not been fetched; afterwards it holds the
            // link to the next page taken from the previous response.
            string nextLink = null;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(TRecord));

            while (more)
            {
                if (Parent.Progress.Cancelled)
                {
                    break;
                }

                TList response;

                // If nextLink isn't set, it means we are getting the first page of results
                if (nextLink == null)
                {
                    Parent.Log.Debug($"Getting the first page of results from Shopify", LogLevelEnum.Task);
                    response = GetRecords();
                }
                else
                {
                    Parent.Log.Debug($"Getting the next page of results from {nextLink}", LogLevelEnum.Task);
                    response = PaginationHelper.GetNextPage<TRecord, TList>(Client, nextLink);
                }

                // The next link is read from the client's last Link header right after the page
                // request, before the records are processed; when there is none, this page is the
                // last and the loop ends after writing it.
                nextLink = Client.LastLinkHeader?.Next;
                more = (nextLink != null);

                var processRecords = response.Values.ToList();
                ProcessRecords(processRecords);

                foreach (TRecord @record in processRecords)
                {
                    ProcessRecord(record);
                    xmlSerializer.Serialize(outputXmlWriter, record);
                    OutCount++;

                    // Raises InCount whenever more records have been written than were counted, so
                    // the totals used for progress never fall behind OutCount.
                    if (OutCount > InCount)
                    {
                        InCount = OutCount;
                    }

                    if (inCount.HasValue)
                    {
                        // Progress counts written records plus errors over InCount; for example
                        // 150 of 300 gives 50.
                        Parent.Progress.Update((int)((double)(OutCount + ErrorCount)/InCount*100));
                    }
                }

                if (inCount.HasValue)
                {
                    Parent.Log.Debug($"Downloaded page {pageNum} of {pageCount}", LogLevelEnum.Task);
                }
                else
                {
                    Parent.Log.Debug($"Downloaded page {pageNum}", LogLevelEnum.Task);
                }
                pageNum++;

                // When more pages exist than were counted, the total is raised to the next page
                // number; with no count, pageCount starts at -1 and so just tracks pageNum.
                if (more && pageNum > pageCount)
                {
                    pageCount = pageNum;
                }
            }
        }

        private void DownloadRecordsById(XmlWriter outputXmlWriter)
        {
            // IDs are requested in slices of PageSize: 250 IDs with PageSize 100 give requests for
            // 100, 100 and 50, and currentIndex advances by the slice size however many records
            // come back.
            List<long> recordIds = ParseRecordIds();

            InCount = recordIds.Count;

            // Held as a double so the progress division is not integer division; it shrinks when
            // Shopify returns fewer records than requested, so missing IDs don't keep progress
            // short of 100.
            double totalOperations = InCount;
            int currentIndex = 0;

            if (recordIds.Count > 0)
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TRecord));

                while ((currentIndex < recordIds.Count) && (!Parent.Progress.Cancelled))
                {
                    List<long> recordIdsToRetrieve = recordIds.Skip(currentIndex).Take(PageSize).ToList();
                    List<TRecord> records = GetRecordsById(recordIdsToRetrieve);

                    if (records.Count < recordIdsToRetrieve.Count)
                    {
                        // Shopify returned fewer records than were requested, so subtract the difference from the total operations.
                        totalOperations -= (recordIdsToRetrieve.Count - records.Count);
                    }

                    ProcessRecords(records);

                    foreach (TRecord @record in records)
                    {
                        ProcessRecord(record);
                        xmlSerializer.Serialize(outputXmlWriter, record);
                        OutCount++;

                        Parent.Progress.Update((int)((OutCount + ErrorCount)/totalOperations*100));
                    }

                    currentIndex += recordIdsToRetrieve.Count;
                }
            }
        }

        protected abstract TList GetRecords();

        /// <summary>
        /// Returning null, as this default does, tells DownloadRecords the count is unknown.
        /// </summary>
        protected virtual int? CountRecords()
        {
            return null;
        }

        /// <summary>
        /// Called once per record after ProcessRecords has seen the whole batch, and before the
        /// record is serialized.
        /// </summary>
        protected virtual void ProcessRecord(TRecord @record)
        {
        }

        protected virtual void ProcessRecords(List<TRecord> records)
        {
        }

        protected abstract List<TRecord> GetRecordsById(List<long> ids);

        /// <summary>
        /// Accepts a list value as is, or splits a string on commas with empty entries dropped; for
        /// example "12,,34,x" yields 12 and 34 and logs an error for "x", which is then skipped.
        /// </summary>
        private List<long> ParseRecordIds()
        {
            List<string> ids;

            List<long> parsedIds = new List<long>();

            // If the user has used a variable to hold their record IDs, it will be provided as a list. Otherwise it needs to be parsed from a comma separated list
            if (RecordIds.Type == QuaberiaObjectType.ListValue)
            {
                ids = (List<string>) RecordIds;
            }
            else
            {
                string recordIdsValue = (string) RecordIds;
                ids = new List<string>();
                ids.AddRange(recordIdsValue.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (string id in ids)
            {
                long parsedId;

                if (Int64.TryParse(id, out parsedId))
                {
                    parsedIds.Add(parsedId);
                }
                else
                {
                    Parent.Log.Error($"The ID '{id}' specified in the Record IDs setting is not a valid integer.");
                }
            }

            return parsedIds;
        }

        /// <summary>
        /// An empty value gives null and "0" also gives null, while "42" gives 42; a negative or
        /// non-numeric value throws with the setting name in the message.
        /// </summary>
        protected long? ParseFromId(QuaberiaObject fromIdQuaberiaObject, string settingName)
        {
            string fromIdStr = (string) fromIdQuaberiaObject;
            if (!string.IsNullOrEmpty(fromIdStr))
            {
                long fromId;
                if (Int64.TryParse(fromIdStr, out fromId) && fromId >= 0)
                {
                    return (fromId == 0) ? null : (long?) fromId;
                }
                else
                {
                    throw new Exception($"The value '{fromIdStr}' for the {settingName} setting is invalid. It must be a positive whole number.");
                }
            }

            return null;
        }

        #endregion
    }
}
