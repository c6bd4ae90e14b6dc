/*
 * Asks Amazon's Selling Partner reports API for one report of the chosen type over the enabled
 * marketplaces, waits for it to finish and writes its document to OutputFile.
 * RunAmazonSellerCentralInternal checks that all marketplaces share one region and builds the
 * shared _client, and only then calls RunReport. RunReport uses CreateReport to submit the
 * request, then polls GetReport every ten seconds until the report is DONE, CANCELLED or FATAL.
 * When it is DONE, RunReport downloads the document, gunzipping it if needed. Along the way it
 * reports progress at 20, 80 and 90 and sets LastResult. In sandbox mode, fixed values replace the
 * user's report type, options, marketplaces and dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Reports_2021_06_30;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    [TaskAttribute("Export Report", "Workflow")]
    [HelpLink("amazon-seller-central/export-report.html")]
    [Serializable]
    public class ExportReport : BaseAmazonSellerCentralTask
    {
        /// <summary>
        /// Assigned in RunAmazonSellerCentralInternal and read by RunReport and CreateReport, so
        /// those two must only be called after it is set.
        /// </summary>
        private AmazonSellerCentralClient _client;

        /// <summary>
        /// Ten seconds between status checks; the wait also comes before the very first check.
        /// </summary>
        private const int PollRateMilliseconds = 10000;

        #region "File Properties"

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        #region "Export Properties"

        [Category("Export Settings")]
        [DisplayName("Report Type")]
        [Description("Choose the type of report to run.")]
        public RequestableReportTypeEnum ReportType { get; set; }

        [Category("Export Settings")]
        [DisplayName("Start Date")]
        [Description("Optionally specify a start date to use when selecting the data for the report.")]
        public QuaberiaObject StartDate { get; set; }

        [Category("Export Settings")]
        [DisplayName("End Date")]
        [Description("Optionally specify an end date to use when selecting the data for the report.")]
        public QuaberiaObject EndDate { get; set; }

        [Category("Export Settings")]
        [DisplayName("Report Options")]
        [Description("Specify any report option names/values for your selected report type here.")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        public List<Variable> ReportOptions { get; set; }

        #endregion

        public ExportReport()
        {
            Name = "Export Report";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("amazon_seller_central_export_{0}.xml", "report"));
            StartDate = new QuaberiaObject();
            EndDate = new QuaberiaObject();
            ReportOptions = new List<Variable>();
        }

        protected override QuaberiaObject RunAmazonSellerCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            IEnumerable<RegionEnum> regions = Marketplaces.GetEnabledRegions();

            // A task handles one region per run. With no enabled region, the First call below
            // throws instead.
            if (regions.Count() > 1)
            {
                throw new Exception("All marketplaces must belong to the same region (EU, North America, or Far East). Please use multiple copies of the task if you need to export from more than one region.");
            }

            List<RestrictedResource> restrictedResources = new List<RestrictedResource>();

            // For these report types, the report document path is given to the client as a
            // restricted resource, which GetReportDocument relies on when fetching the document.
            if (ReportType == RequestableReportTypeEnum.GET_AMAZON_FULFILLED_SHIPMENTS_DATA_INVOICING ||
                ReportType == RequestableReportTypeEnum.GET_AMAZON_FULFILLED_SHIPMENTS_DATA_TAX ||
                ReportType == RequestableReportTypeEnum.GET_FLAT_FILE_ACTIONABLE_ORDER_DATA_SHIPPING ||
                ReportType == RequestableReportTypeEnum.GET_FLAT_FILE_ORDER_REPORT_DATA_SHIPPING ||
                ReportType == RequestableReportTypeEnum.GET_FLAT_FILE_ORDER_REPORT_DATA_INVOICING ||
                ReportType == RequestableReportTypeEnum.GET_FLAT_FILE_ORDER_REPORT_DATA_TAX ||
                ReportType == RequestableReportTypeEnum.GET_EASYSHIP_DOCUMENTS ||
                ReportType == RequestableReportTypeEnum.GET_GST_MTR_B2B_CUSTOM ||
                ReportType == RequestableReportTypeEnum.GET_VAT_TRANSACTION_DATA ||
                ReportType == RequestableReportTypeEnum.SC_VAT_TAX_REPORT)
            {
                restrictedResources.Add(new RestrictedResource
                                            {
                                                Method = RestrictedResource.MethodEnum.GET,
                                                Path = "/reports/2021-06-30/documents/{reportDocumentId}"
                                            });
            }

            // Raw API data is saved to file only when debug logging is enabled for the task.
            _client = new AmazonSellerCentralClient(Connection, regions.First(), restrictedResources)
                          {
                              SaveAPIDataToFile = DebugLoggingEnabled
                          };

            // RunReport sets LastResult itself; an exception thrown inside it skips the Complete
            // call and the return below.
            RunReport(progress, log);

            progress.Complete();

            // The output file is returned even when no data was written, for example after a
            // failed request or a cancelled report.
            return OutputFile.ToTaskReturnFile();
        }

        private void RunReport(IProgress progress, ILog log)
        {
            CreateReportResponse createResponse = CreateReport();

            progress.Update(20);

            // Without a ReportId there is nothing to poll, so the run is marked failed and stops
            // with progress left at 20.
            if (createResponse == null || string.IsNullOrEmpty(createResponse.ReportId))
            {
                log.Error("An unexpected error occurred when requesting the report. The CreateReport call did not return a ReportId.");
                LastResult = ResultCode.Fail;
                return;
            }

            bool waiting = true;
            string reportId = createResponse.ReportId;
            string reportDocumentId = null;
            // Starting at IN_QUEUE means a cancellation before the first poll leaves status not
            // DONE, which leads to the Cancelled result below.
            Report.ProcessingStatusEnum status = Report.ProcessingStatusEnum.IN_QUEUE;

            log.Debug("The report was successfully requested, waiting for Amazon to produce the report. ReportId = " + reportId, LogLevelEnum.Task);

            // Cancellation is only checked between polls, so stopping can take up to one sleep
            // plus one GetReport call.
            while (waiting && !progress.Cancelled)
            {
                Thread.Sleep(PollRateMilliseconds);

                Report report = _client.Reports.GetReport(reportId);

                if (report == null)
                {
                    throw new Exception("An unexpected error occurred. The GetReport call did not return a ProcessingStatus.");
                }

                status = report.ProcessingStatus;

                // Any status not handled below keeps the loop polling.
                switch (status)
                {
                    case Report.ProcessingStatusEnum.IN_QUEUE:
                        log.Debug("Amazon has not started processing the report yet", LogLevelEnum.Task);
                        break;

                    case Report.ProcessingStatusEnum.IN_PROGRESS:
                        log.Debug("Amazon are processing the report", LogLevelEnum.Task);
                        break;

                    case Report.ProcessingStatusEnum.DONE:
                        reportDocumentId = report.ReportDocumentId;
                        log.Debug("Amazon have finished processing the report. ReportDocumentId = " + reportDocumentId, LogLevelEnum.Task);
                        waiting = false;
                        break;

                    // A CANCELLED report ends the wait without a document and later gives
                    // SuccessNoData, not a failure.
                    case Report.ProcessingStatusEnum.CANCELLED:
                        log.Warning("The report has either been cancelled or there was no data to return");
                        waiting = false;
                        break;

                    // FATAL aborts the whole task through the exception rather than setting a
                    // result code.
                    case Report.ProcessingStatusEnum.FATAL:
                        throw new Exception("Amazon have aborted the report due to a fatal error");
                }
            }

            progress.Update(80);

            // Three outcomes: DONE and not cancelled gives Success after the download; not
            // cancelled but not DONE (only possible via CANCELLED) gives SuccessNoData; a user
            // cancellation gives Cancelled, even if the report had reached DONE.
            if (status == Report.ProcessingStatusEnum.DONE && !progress.Cancelled)
            {
                log.Debug("Requesting the report data URL", LogLevelEnum.Task);

                ReportDocument document = _client.Reports.GetReportDocument(reportDocumentId);

                progress.Update(90);

                log.Debug("Downloading the report data", LogLevelEnum.Task);

                using (Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
                using (HttpClient httpClient = new HttpClient())
                {
                    // The async calls are waited on with Result and Wait, so the download blocks
                    // this thread.
                    HttpResponseMessage response = httpClient.GetAsync(document.Url).Result;

                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception("An error occurred while downloading the report data: " + response.Content.ReadAsStringAsync().Result);
                    }

                    // A GZIP document is decompressed while it is copied, so the output file holds
                    // the plain report; otherwise the bytes are copied as they are.
                    if (document.CompressionAlgorithm.HasValue &&
                        document.CompressionAlgorithm == ReportDocument.CompressionAlgorithmEnum.GZIP)
                    {
                        using (GZipStream gzip = new GZipStream(response.Content.ReadAsStreamAsync().Result, CompressionMode.Decompress))
                        {
                            gzip.CopyTo(stream);
                        }
                    }
                    else
                    {
                        response.Content.CopyToAsync(stream).Wait();
                    }
                }

                LastResult = ResultCode.Success;
            }
            else if (!progress.Cancelled)
            {
                LastResult = ResultCode.SuccessNoData;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }
        }

        private CreateReportResponse CreateReport()
        {
            Dictionary<string, string> options = new Dictionary<string, string>();

            // When a key appears more than once, only the first entry is used; each later
            // duplicate is ignored with a warning.
            foreach (Variable option in ReportOptions)
            {
                if (!options.ContainsKey(option.Key))
                {
                    options.Add(option.Key, QuaberiaObjectHelper.GetObjectValue(option.Value, true, true, false));
                }
                else
                {
                    Parent.Log.Warning("There is more than one report option with the key '" + option.Key + "', only the first one will be used.");
                }
            }

            // Sandbox mode ignores the configured report type, options and marketplaces and sends
            // a fixed listings report for two fixed marketplace ids.
            CreateReportSpecification specification = new CreateReportSpecification
                                                          {
                                                              ReportType = Connection.UseSandbox
                                                                               ? RequestableReportTypeEnum.GET_MERCHANT_LISTINGS_ALL_DATA.ToString()
                                                                               : ReportType.ToString(),
                                                              ReportOptions = Connection.UseSandbox ? null : options,
                                                              MarketplaceIds = Connection.UseSandbox
                                                                                   ? new List<string> { "A1PA6795UKMFR9", "ATVPDKIKX0DER" }
                                                                                   : Marketplaces.GetEnabledMarketplaceIds()
                                                          };

            // In sandbox mode a fixed UTC start time is used and StartDate is ignored.
            if (Connection.UseSandbox)
            {
                specification.DataStartTime = new DateTime(2019, 12, 10, 20, 11, 24, DateTimeKind.Utc);
            }
            else if (StartDate.HasValue)
            {
                string startDate = (string)StartDate;

                // The text is parsed with the current culture, so the same string can read
                // differently on machines with different regional settings. A string that does not
                // parse throws instead of being skipped.
                if (DateTime.TryParse(startDate, out DateTime start))
                {
                    specification.DataStartTime = start;
                }
                else
                {
                    throw new Exception("The start date '" + startDate + "' is not a valid date/time value.");
                }
            }

            // The end date is applied only outside sandbox mode and, like the start date, throws
            // if it cannot be parsed.
            if (EndDate.HasValue && !Connection.UseSandbox)
            {
                string endDate = (string)EndDate;

                if (DateTime.TryParse(endDate, out DateTime end))
                {
                    specification.DataEndTime = end;
                }
                else
                {
                    throw new Exception("The end date '" + endDate + "' is not a valid date/time value.");
                }
            }

            return _client.Reports.CreateReport(specification);
        }
    }
}
