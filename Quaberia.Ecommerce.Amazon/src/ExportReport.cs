/*
 * Requests an Amazon MWS report, waits for Amazon to finish building it, and then writes the
 * report content into the task's output file. RunTask runs at most one region per run. It throws
 * when EU and North American channels are both enabled. It then fills the shared merchant and
 * token fields for the chosen region and hands off to RunReport. RunReport requests the report,
 * polls the request status, looks up the generated report ID if the status gave none, and
 * downloads the report. Every call goes through one throttling helper that is created per run. The
 * outcome is reported through LastResult, not through the return value.
 */
using MarketplaceWebService;
using MarketplaceWebService.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.Ecommerce.Amazon.Helpers;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    [Task("Export Report", "Workflow")]
    [Serializable]
    [HelpLink("amazon-marketplace/export-report.html")]
    public class ExportReport : AmazonBase
    {
        #region PROPERTIES
        [Category("Export Settings")]
        [DisplayName("Report Type")]
        [Description("Choose the type of report to run.")]
        public ReportType ReportType { get; set; }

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

        /// <summary>
        /// Created at the start of each RunTask from APICallDelay and used by every request method
        /// below, so none of them can run before RunTask has set it.
        /// </summary>
        private ThrottlingHelper _throttlingHelper;

        /// <summary>
        /// Assigned for the chosen region just before RunReport. Every request builder reads these
        /// two fields, so they must be set before RunReport starts.
        /// </summary>
        private string _merchant;
        private string _authToken;

        public ExportReport() : base("export_report")
        {
            Name = "Export Report";

            StartDate = new QuaberiaObject();
            EndDate = new QuaberiaObject();
            ReportOptions = new List<Variable>();
            // Value in milliseconds, used both for Thread.Sleep between status polls and by the
            // throttling helper; 10000 gives one status check every 10 seconds.
            APICallDelay = 10000;
        }

        protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
        {
            _throttlingHelper = new ThrottlingHelper(APICallDelay);

            // The region blocks below overwrite the same merchant and token fields, so a mixed
            // setup is refused before any request is sent.
            if (Channels.IsAnyEuChannelEnabled && Channels.IsAnyNaChannelEnabled)
            {
                throw new Exception("The Export Report task does not support using a mixture of EU and North American channels. Please use two separate copies of the task.");
            }

            if (Channels.IsAnyEuChannelEnabled && ShouldProcessRegion(Region.EU))
            {
                MarketplaceWebServiceClient client = CreateMarketplaceWebServiceClient("https://mws-eu.amazonservices.com", "YOUR_EU_ACCESS_KEY", "YOUR_EU_SECRET_KEY");

                // The EU seller ID and token are looked up under the UK service URL.
                _merchant = _connection.GetSellerId(ServiceUrl.UK);
                _authToken = _connection.GetAuthToken(ServiceUrl.UK);

                RunReport(client, progress, log);
            }

            if (Channels.IsAnyNaChannelEnabled && ShouldProcessRegion(Region.NA))
            {
                MarketplaceWebServiceClient client = CreateMarketplaceWebServiceClient("https://mws.amazonservices.ca", "YOUR_NA_ACCESS_KEY", "YOUR_NA_SECRET_KEY");

                _merchant = _connection.GetSellerId(ServiceUrl.US);
                _authToken = _connection.GetAuthToken(ServiceUrl.US);

                RunReport(client, progress, log);
            }

            progress.Complete();

            // Returned whatever happened in RunReport; a failed or empty report shows up only in
            // LastResult.
            return OutputFile.ToTaskReturnFile();
        }

        private void RunReport(MarketplaceWebServiceClient client, IProgress progress, ILog log)
        {
            // Progress moves to 20 after the request, 60 after polling and 80 after a fallback ID
            // lookup.
            var response = RequestReport(client);

            progress.Update(20);

            // A missing response or missing request info means the request was not accepted, so
            // the run is marked failed without polling.
            if (response != null && response.RequestReportResult != null && response.RequestReportResult.ReportRequestInfo != null)
            {
                var complete = true;

                var reportRequestId = response.RequestReportResult.ReportRequestInfo.ReportRequestId;
                // Both values start empty, so the loop keeps polling until a status response
                // arrives.
                var state = string.Empty;
                var reportId = string.Empty;

                log.Debug("The report was successfully requested. ReportRequestId = " + reportRequestId + ". Waiting for Amazon to produce the report.");

                // The loop only ends on _DONE_, _DONE_NO_DATA_, _CANCELLED_ or cancellation. Any
                // other status keeps polling every APICallDelay.
                while (complete)
                {
                    // The sleep comes before the first status check, so the first poll happens one
                    // APICallDelay after the report request.
                    Thread.Sleep(APICallDelay);

                    var requestListResponse = GetReportRequestList(client, reportRequestId);

                    // When a poll returns no request info, state and reportId keep their last
                    // values and the loop polls again.
                    if (requestListResponse != null && requestListResponse.GetReportRequestListResult != null && requestListResponse.GetReportRequestListResult.ReportRequestInfo != null && requestListResponse.GetReportRequestListResult.ReportRequestInfo.Count > 0)
                    {
                        state = requestListResponse.GetReportRequestListResult.ReportRequestInfo[0].ReportProcessingStatus;
                        reportId = requestListResponse.GetReportRequestListResult.ReportRequestInfo[0].GeneratedReportId;
                        log.Debug("The current report status is '" + state + "'");
                    }

                    // Cancellation is only noticed after the next sleep and poll, so stopping can
                    // take up to one APICallDelay plus the call time.
                    if (state == "_DONE_" || state == "_DONE_NO_DATA_" || state == "_CANCELLED_" || progress.Cancelled)
                    {
                        complete = false;
                    }
                }

                progress.Update(60);

                // A cancelled run or a _CANCELLED_ status falls through both branches and leaves
                // LastResult unchanged.
                if (state == "_DONE_" && !progress.Cancelled)
                {
                    // A _DONE_ status can arrive without a GeneratedReportId, so the ID is looked
                    // up from the report list by request ID.
                    if (String.IsNullOrEmpty(reportId))
                    {
                        log.Debug("The generated report ID was not returned. Requesting via GetReportList");

                        var reportListResponse = GetReportList(client, reportRequestId);

                        if (reportListResponse != null && reportListResponse.GetReportListResult != null && reportListResponse.GetReportListResult.ReportInfo != null && reportListResponse.GetReportListResult.ReportInfo.Count > 0)
                        {
                            // Only the first listed report is used; the list is filtered to this
                            // single request ID.
                            reportId = reportListResponse.GetReportListResult.ReportInfo[0].ReportId;

                            progress.Update(80);
                        }
                        else
                        {
                            log.Error("An unexpected error occurred when requesting the report ID");
                            LastResult = (ResultCode.Fail);
                            return;
                        }
                    }

                    log.Debug("The generated report ID is " + reportId + ". Requesting the report data.");

                    // The report is streamed straight into the output file; success is set once
                    // this call returns without throwing.
                    GetReport(client, reportId);

                    LastResult = ResultCode.Success;
                }
                else if (state == "_DONE_NO_DATA_")
                {
                    // For example, a date range with no matching data ends as _DONE_NO_DATA_ and
                    // is recorded as no records processed rather than failure.
                    LastResult = ResultCode.NoRecordsProcessed;
                }
            }
            else
            {
                log.Error("An unexpected error occurred when requesting the report");
                LastResult = (ResultCode.Fail);
            }
        }

        private RequestReportResponse RequestReport(MarketplaceWebServiceClient client)
        {
            // Options are joined as key=value pairs separated by semicolons; for example, options
            // A=1 and B=2 give "A=1;B=2". The whole string is then URL-encoded, including the
            // separators.
            var reportOptions = new StringBuilder();

            for (var i = 0; i < ReportOptions.Count; i++)
            {
                if (i > 0)
                {
                    reportOptions.Append(";");
                }

                var option = ReportOptions[i];

                reportOptions.Append(option.Key);
                reportOptions.Append("=");
                reportOptions.Append(QuaberiaObjectHelper.GetObjectValue(option.Value));
            }

            // The report covers the marketplace IDs of every channel enabled for this connection.
            var marketplaceIdList = new IdList()
            {
                Id = Channels.GetEnabledMarketplaceIdList(_connection)
            };

            var request = new RequestReportRequest()
            {
                Merchant = _merchant,
                MWSAuthToken = _authToken,
                ReportType = ReportType.ToString(),
                ReportOptions = System.Web.HttpUtility.UrlEncode(reportOptions.ToString()),
                MarketplaceIdList = marketplaceIdList
            };

            // The dates are parsed with DateTime.TryParse in the current culture. An invalid value
            // throws before any request is sent, and an empty date leaves that bound unset.
            if (StartDate.HasValue)
            {
                DateTime startDate;

                var value = (string)StartDate;

                if (DateTime.TryParse(value, out startDate))
                {
                    request.StartDate = startDate;
                }
                else
                {
                    throw new Exception("The start date '" + value + "' is not a valid date/time value.");
                }
            }

            if (EndDate.HasValue)
            {
                DateTime endDate;

                var value = (string)EndDate;

                if (DateTime.TryParse(value, out endDate))
                {
                    request.EndDate = endDate;
                }
                else
                {
                    throw new Exception("The end date '" + value + "' is not a valid date/time value.");
                }
            }

            // The throttling helper logs to the parent's log rather than to the log passed into
            // RunTask.
            return _throttlingHelper.SendRequest(r => client.RequestReport(request), request, Parent.Log);
        }

        /// <summary>
        /// Builds a status query for the single request ID being polled; the loop in RunReport
        /// reads only the first entry of the answer.
        /// </summary>
        private GetReportRequestListResponse GetReportRequestList(MarketplaceWebServiceClient client, string reportRequestId)
        {
            var request = new GetReportRequestListRequest()
            {
                Merchant = _merchant,
                MWSAuthToken = _authToken,
                ReportRequestIdList = new IdList()
                {
                    Id = new List<string>() { reportRequestId }
                }
            };

            return _throttlingHelper.SendRequest(r => client.GetReportRequestList(request), request, Parent.Log);
        }

        /// <summary>
        /// Fallback lookup of generated reports by request ID, used only when the status response
        /// carried no report ID.
        /// </summary>
        private GetReportListResponse GetReportList(MarketplaceWebServiceClient client, string reportRequestId)
        {
            var request = new GetReportListRequest()
            {
                Merchant = _merchant,
                MWSAuthToken = _authToken,
                ReportRequestIdList = new IdList()
                {
                    Id = new List<string>() { reportRequestId }
                }
            };

            return _throttlingHelper.SendRequest(r => client.GetReportList(request), request, Parent.Log);
        }

        private void GetReport(MarketplaceWebServiceClient client, string reportId)
        {
            // The output stream is handed to the request through its Report property, so GetReport
            // writes the report data into the file. The stream is disposed when the call ends.
            // OutCount is set to 1 whenever the call returns without throwing.
            using (var stream = OutputFile.OpenWrite())
            {
                var request = new GetReportRequest()
                {
                    Merchant = _merchant,
                    MWSAuthToken = _authToken,
                    ReportId = reportId,
                    Report = stream
                };

                _throttlingHelper.SendRequest(r => client.GetReport(request), request, Parent.Log);

                OutCount = 1;
            }
        }
    }
}
