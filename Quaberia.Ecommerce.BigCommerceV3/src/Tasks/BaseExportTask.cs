/*
 * Pages through a BigCommerce list endpoint and streams each record into the output XML file under
 * a pluralised root element. For each page it sends page and limit, lets AddParameters add
 * filters, fetches a TResponse from GetResource, passes the batch to ProcessRecords, stamps
 * quaberia_external_id on records that have an id, and serializes them. Paging stops on
 * cancellation, on reaching total_pages from V3 pagination metadata, or when a page returns fewer
 * records than PageSize. Initialise runs before the first request, and Deinitialise only after an
 * uncancelled run that threw nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using RestSharp;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    public abstract class BaseExportTask<TRecord, TResponse> : BaseBigCommerceTask
        where TRecord : BaseBigCommerceObject, new()
        where TResponse : IApiResponse<TRecord>, new()
    {
        [Category("Export Settings")]
        [DisplayName(Consts.Settings.OutputFile)]
        [Description(Consts.Settings.OutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Sent as the limit query parameter, and also used as the short-page threshold that ends
        /// paging.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName(Consts.Settings.PageSize)]
        [Description(Consts.Settings.PageSizeDescription)]
        public int PageSize { get; set; }

        public BaseExportTask()
        {
            this.PageSize = 50;
        }

        protected override QuaberiaObject RunBigCommerceInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnFile = new QuaberiaObject();

            var outputFileName = (string)this.OutputFile;

            // BigCommerce pages are numbered from 1.
            int currentPage = 1;

            Initialise();

            var serializer = new XmlSerializer(typeof(TRecord));

            // CloseOutput lets disposing the writer close the output stream as well.
            var xmlSettings = new XmlWriterSettings { CloseOutput = true, Indent = true };
            using (var outputStream = this.OutputFile.OpenWrite("Output File"))
            using (var writer = XmlWriter.Create(outputStream, xmlSettings))
            {
                this.WriteStartList(writer, typeof(TRecord));

                List<TRecord> recordsToProcess;

                var hasNextPage = true;
                // True only when TResponse is exactly ApiResponseV3Array<TRecord>; a derived
                // response type takes the count-based branch.
                var deserializeType = typeof(TResponse) == typeof(ApiResponseV3Array<TRecord>);
                while (hasNextPage)
                {
                    // Checked before each request; breaking still reaches WriteEndDocument, so a
                    // cancelled export leaves a well-formed file holding the pages already
                    // written.
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    log.Debug(string.Format("Downloading page {0} of results", currentPage));

                    var parameters = new List<Parameter>()
                    {
                        new QueryParameter("page", currentPage.ToString()),
                        new QueryParameter("limit", this.PageSize.ToString())
                    };

                    // Runs after page and limit are added, so subclasses append their filters to
                    // the same list.
                    this.AddParameters(parameters);

                    var response = this.Client.Get<TResponse>(this.GetResource(), parameters);

                    recordsToProcess = response.GetRecords();

                    // Called before serialization, so any change a subclass makes to the records
                    // appears in the output file.
                    this.ProcessRecords(recordsToProcess);

                    foreach (var record in recordsToProcess)
                    {
                        if (record.id != null)
                        {
                            // The lookup is keyed on the record's type, its BigCommerce id as a
                            // string, and the parent's id.
                            record.quaberia_external_id = RunTime.Truth.GetExternalId(record, record.id.ToString(), this.Parent.Id);
                        }

                        serializer.Serialize(writer, record);
                    }

                    if (deserializeType)
                    {
                        var arrayResponse = response as ApiResponseV3Array<TRecord>;

                        this.OutCount += recordsToProcess.Count;
                        // Uses the API's total when present, otherwise falls back to the count
                        // written so far.
                        this.InCount = arrayResponse?.meta?.pagination?.total ?? this.OutCount;

                        var pages = arrayResponse?.meta?.pagination?.total_pages ?? 0;

                        if (pages > 0)
                        {
                            // With total_pages 3, pages 1 and 2 continue and page 3 stops; at 100
                            // of 250 records written, progress is 40.
                            hasNextPage = currentPage < pages;

                            progress.Update((int)((float)this.OutCount / (float)this.InCount * 100));
                        }
                        else
                        {
                            // Without page metadata: with PageSize 50, a full page of 50 triggers
                            // another request while 49 stops; a total that is an exact multiple
                            // costs one final empty request.
                            hasNextPage = recordsToProcess.Count >= this.PageSize;
                        }
                    }
                    else
                    {
                        // The v2 branch knows no total, so InCount mirrors OutCount and progress
                        // is not updated between pages.
                        var recordCount = recordsToProcess.Count;
                        this.OutCount += recordCount;
                        this.InCount = this.OutCount;

                        hasNextPage = recordCount >= this.PageSize;
                    }

                    currentPage++;
                }

                // Closes the root element opened by WriteStartList.
                writer.WriteEndDocument();
            }

            if (!progress.Cancelled)
            {
                this.LastResult = ResultCode.Success;
                // Skipped on cancellation, so subclass state gathered during a partial run is not
                // committed.
                Deinitialise();
            }
            else
            {
                this.LastResult = ResultCode.Cancelled;
            }

            return this.OutputFile.ToTaskReturnFile();
        }

        protected virtual void AddParameters(List<Parameter> parameters)
        {
        }

        protected virtual void ProcessRecords(List<TRecord> records)
        {
        }

        protected virtual void Initialise()
        {
        }

        protected virtual void Deinitialise()
        {
        }
    }
}
