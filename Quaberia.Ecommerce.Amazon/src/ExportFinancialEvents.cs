/*
 * Downloads financial events from the marketplace finance service for the enabled North America
 * and Europe regions, and writes them to the output file as one serialized FinancialEvents object.
 * RunTask checks the date range, then for each region builds a client and a new throttling helper
 * and calls Get. Get either queries each configured order ID or queries one posted-date window.
 * ListFinancialEvents fetches the first page, ListFinancialEventsByNextToken follows continuation
 * tokens, and every page goes through AddRecords, which keeps only events for enabled marketplaces
 * in the lists that carry one. After a run that is not cancelled and throws nothing, DownloadFrom
 * moves up to the time the export started.
 */
using MWSFinancesService;
using MWSFinancesService.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Helpers;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    /// <summary>
    /// Exports financial events from the Amazon marketplace.
    /// </summary>
    [Serializable, TaskAttribute("Export Financial Events", "Workflow"), HelpLinkAttribute("amazon-marketplace/export-financial-events.html")]
    public class ExportFinancialEvents : AmazonBase
    {
        /// <summary>
        /// Used by the request methods for the current region. RunTask replaces it before each
        /// region's calls, so Get must not run before it has been set.
        /// </summary>
        private ThrottlingHelper _throttlingHelper;

        #region Properties

        /// <summary>
        /// Gets or sets the DownloadFrom
        /// </summary>
        [Category("Export Settings"), DisplayName("Export From"), Description("The rolling dates to export data from.")]
        public DateTime DownloadFrom { get; set; }

        /// <summary>
        /// Gets or sets the DownloadToSettings
        /// </summary>
        [Category("Export Settings"), DisplayName("Export To"), Description("Optionally export records up to a certain date.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DownloadToSettings DownloadToSettings { get; set; }

        /// <summary>
        /// Gets or sets the OrderIds
        /// </summary>
        [Category("Export Settings"), DisplayName("Order IDs"), Description("Optionally provide a specific order ID or list of order IDs to export data for.")]
        public QuaberiaObject OrderIds { get; set; }

        #endregion Properties

        public ExportFinancialEvents()
            : base("export_financial_events")
        {
            Name = "Export Financial Events";

            // The default start is one minute before the task is created, so a new task only picks
            // up events posted after that point until DownloadFrom is edited or advanced by a run.
            DownloadFrom = DateTime.Now.AddMinutes(-1);
            DownloadToSettings = new DownloadToSettings();
            OrderIds = new QuaberiaObject();
        }

        #region Events

        /// <summary>
        /// Returns the output file on success. Any exception, including the date-range check below,
        /// is logged and an empty QuaberiaObject is returned, with LastResult and DownloadFrom left
        /// unchanged.
        /// </summary>
        protected override QuaberiaObject RunTask(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            QuaberiaObject output = new QuaberiaObject();
            FinancialEvents records = new FinancialEvents();

            try
            {
                if (DownloadToSettings.DownloadToEnabled)
                {
                    // Equal dates pass. Only a to-date strictly earlier than the from-date is
                    // rejected, by throwing into the catch below.
                    if (DownloadToSettings.DownloadToDate.Ticks < DownloadFrom.Ticks)
                    {
                        throw new Exception("Your download to date must be after your download from date.");
                    }
                }

                string outputFile = OutputFile;
                string logFormat = "Exporting financial events from {0}";
                // Captured before any request is sent, so events posted while the export is
                // running fall after the new DownloadFrom and are covered again by the next run.
                DateTime exportStarted = DateTime.Now;

                using (var writer = OutputFile.OpenWrite("Output File"))
                {
                    // Both regions add to the same records object, so one serialized object holds
                    // the events of both.
                    if (Channels.IsAnyNaChannelEnabled && ShouldProcessRegion(Region.NA))
                    {
                        MWSFinancesServiceClient clientNA = FinancesBase.CreateClient("https://mws.amazonservices.ca", "YOUR_NA_ACCESS_KEY", "YOUR_NA_SECRET_KEY", UseProxy, log);
                        // A new helper per region, so throttling state from a previous region is
                        // not carried into this one.
                        _throttlingHelper = new ThrottlingHelper();

                        log.Debug(string.Format(logFormat, "North America"));
                        Get(clientNA, _connection.GetAuthToken(ServiceUrl.CA), records, ServiceUrl.CA);
                    }

                    if (Channels.IsAnyEuChannelEnabled && ShouldProcessRegion(Region.EU))
                    {
                        MWSFinancesServiceClient clientEU = FinancesBase.CreateClient("https://mws-eu.amazonservices.com", "YOUR_EU_ACCESS_KEY", "YOUR_EU_SECRET_KEY", UseProxy, log);
                        _throttlingHelper = new ThrottlingHelper();

                        log.Debug(string.Format(logFormat, "Europe"));
                        Get(clientEU, _connection.GetAuthToken(ServiceUrl.UK), records, ServiceUrl.UK);
                    }

                    // InCount is the total across all thirteen event lists after marketplace
                    // filtering; for example, 3 shipment events and 2 refund events give 5.
                    // OutCount is later set equal to it because every kept record goes out in the
                    // single serialize call.
                    InCount = records.AdjustmentEventList.Count + records.ChargebackEventList.Count + records.DebtRecoveryEventList.Count
                        + records.GuaranteeClaimEventList.Count + records.LoanServicingEventList.Count + records.PayWithAmazonEventList.Count
                        + records.PerformanceBondRefundEventList.Count + records.RefundEventList.Count + records.RentalTransactionEventList.Count
                        + records.RetrochargeEventList.Count + records.ServiceFeeEventList.Count + records.ServiceProviderCreditEventList.Count
                        + records.ShipmentEventList.Count;

                    // Called once after both regions, so an exception in either region is thrown
                    // before any records are serialized.
                    writer.Serialize(records);
                }

                OutCount = InCount;

                // Reached only when no exception was thrown, so a failed run keeps the previous
                // start point and the next run covers the same range again. A cancelled run also
                // keeps it.
                if (!progress.Cancelled) { DownloadFrom = exportStarted; }

                LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                output = OutputFile.ToTaskReturnFile();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return output;
        }

        /// <summary>
        /// Filters by order ID when any are configured, otherwise by the posted-date window. The
        /// two are exclusive, so the dates are ignored for order lookups. Only the first page of
        /// each query is requested here; ListFinancialEvents handles the paging.
        /// </summary>
        private void Get(MWSFinancesServiceClient client, string token, FinancialEvents records, ServiceUrl channel)
        {
            ListFinancialEventsRequest request = new ListFinancialEventsRequest();
            request.MWSAuthToken = token;
            request.SellerId = _connection.GetSellerId(channel);

            if (OrderIds.HasValue)
            {
                List<string> orderIds;

                // A list value is used as it is. Any other value is read as a string and split on
                // commas, so "A, B" becomes "A" and "B".
                if (OrderIds.Type == QuaberiaObjectType.ListValue)
                {
                    orderIds = (List<string>)OrderIds;
                }
                else
                {
                    orderIds = ((string)OrderIds).Split(',').Select(s => s.Trim()).ToList();
                }

                for (int i = 0; i < orderIds.Count; i++)
                {
                    // Cancellation stops before the next order, and records already collected are
                    // still written by RunTask.
                    if (Parent.Progress.Cancelled)
                    {
                        break;
                    }

                    string orderId = orderIds[i];

                    // The same request object is reused, and only the order ID changes between
                    // calls.
                    request.AmazonOrderId = orderId;
                    ListFinancialEvents(client, records, token, request, channel);

                    // Percent of orders done; for example, after the 2nd of 4 orders (i = 1) the
                    // update is (2 / 4) * 100 = 50.
                    Parent.Progress.Update((int)((((double)(i + 1)) / ((double)orderIds.Count)) * 100));
                }
            }
            else
            {
                // ConvertTimeToUtc treats a local or unspecified DateTime as local time, so the
                // settings are entered in local time and sent as UTC.
                request.PostedAfter = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom);

                if (DownloadToSettings.DownloadToEnabled)
                {
                    request.PostedBefore = TimeZoneInfo.ConvertTimeToUtc(DownloadToSettings.DownloadToDate);
                }

                ListFinancialEvents(client, records, token, request, channel);
            }
        }

        /// <summary>
        /// Sends one request through the throttling helper, adds its events, then follows the
        /// continuation token if one is returned. A null response adds nothing and ends paging.
        /// </summary>
        private void ListFinancialEvents(MWSFinancesServiceClient client, FinancialEvents records, string token, ListFinancialEventsRequest request, ServiceUrl channel)
        {
            ListFinancialEventsResponse response = _throttlingHelper.SendRequest(r => client.ListFinancialEvents(r), request, Parent.Log);

            string nextToken = null;

            if (response != null)
            {
                AddRecords(records, response.ListFinancialEventsResult.FinancialEvents);

                // A missing token becomes empty, and an empty token marks the last page.
                nextToken = response.ListFinancialEventsResult.NextToken != null ? response.ListFinancialEventsResult.NextToken : string.Empty;
            }

            if (!string.IsNullOrEmpty(nextToken))
            {
                ListFinancialEventsByNextToken(client, records, token, nextToken, channel);
            }
        }

        /// <summary>
        /// Fetches one page per call and calls itself for the next token, so the recursion depth
        /// equals the number of extra pages. Cancellation is checked before each page, so a cancel
        /// stops paging after the current page.
        /// </summary>
        private void ListFinancialEventsByNextToken(MWSFinancesServiceClient client, FinancialEvents records, string token, string nextToken, ServiceUrl channel)
        {
            if (!Parent.Progress.Cancelled)
            {
                Parent.Log.Debug("Downloading next page");

                ListFinancialEventsByNextTokenRequest request = new ListFinancialEventsByNextTokenRequest();
                request.MWSAuthToken = token;
                request.SellerId = _connection.GetSellerId(channel);
                request.NextToken = nextToken;

                try
                {
                    ListFinancialEventsByNextTokenResponse response = _throttlingHelper.SendRequest(r => client.ListFinancialEventsByNextToken(r), request, Parent.Log);

                    if (response != null)
                    {
                        AddRecords(records, response.ListFinancialEventsByNextTokenResult.FinancialEvents);

                        nextToken = response.ListFinancialEventsByNextTokenResult.NextToken != null ? response.ListFinancialEventsByNextTokenResult.NextToken : string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    // Logged and then rethrown, so the error reaches RunTask's catch and the
                    // export ends without serializing records.
                    Parent.Log.Error(ex);
                    throw;
                }

                if (!string.IsNullOrEmpty(nextToken))
                {
                    ListFinancialEventsByNextToken(client, records, token, nextToken, channel);
                }
            }
        }

        private void AddRecords(FinancialEvents records, FinancialEvents response)
        {
            // Builds the lower-case marketplace keys of the enabled channels. US adds both "us"
            // and "com", so a "us" country code and a name ending in ".com" both match.
            List<string> marketplaces = new List<string>();
            if (Channels.CA) { marketplaces.Add("ca"); }
            if (Channels.DE) { marketplaces.Add("de"); }
            if (Channels.EG) { marketplaces.Add("eg"); }
            if (Channels.ES) { marketplaces.Add("es"); }
            if (Channels.FR) { marketplaces.Add("fr"); }
            if (Channels.IT) { marketplaces.Add("it"); }
            if (Channels.NL) { marketplaces.Add("nl"); }
            if (Channels.SA) { marketplaces.Add("sa"); }
            if (Channels.TR) { marketplaces.Add("tr"); }
            if (Channels.UK) { marketplaces.Add("uk"); }
            if (Channels.US) { marketplaces.Add("us"); marketplaces.Add("com"); }

            // Takes the text after the last dot of names like "Amazon.co.uk" to get "uk". A name
            // with no dot is used whole. "Amazon.com" gives "com", which is added for the US channel.
            Func<ShipmentEvent, bool> shipmentEvents = (e) => marketplaces.Contains(e.MarketplaceName.Substring(e.MarketplaceName.LastIndexOf(".") + 1));
            // Events that carry a country code instead of a name are matched on that code
            // lower-cased; for example, "DE" becomes "de".
            Func<PerformanceBondRefundEvent, bool> performanceBondRefundEvents = (e) => marketplaces.Contains(e.MarketplaceCountryCode.ToLower());
            Func<RentalTransactionEvent, bool> rentalTransactionEvents = (e) => marketplaces.Contains(e.MarketplaceName.Substring(e.MarketplaceName.LastIndexOf(".") + 1));
            Func<RetrochargeEvent, bool> retrochargeEvents = (e) => marketplaces.Contains(e.MarketplaceName.Substring(e.MarketplaceName.LastIndexOf(".") + 1));
            Func<SolutionProviderCreditEvent, bool> serviceProviderCreditEvents = (e) => marketplaces.Contains(e.MarketplaceCountryCode.ToLower());

            // Adjustment, debt recovery, loan servicing, pay-with-Amazon and service fee events
            // are added without a marketplace filter. The chargeback, guarantee claim and refund
            // lists reuse the shipment-event predicate.
            records.AdjustmentEventList.AddRange(response.AdjustmentEventList);
            records.ChargebackEventList.AddRange(response.ChargebackEventList.Where(shipmentEvents));
            records.DebtRecoveryEventList.AddRange(response.DebtRecoveryEventList);
            records.GuaranteeClaimEventList.AddRange(response.GuaranteeClaimEventList.Where(shipmentEvents));
            records.LoanServicingEventList.AddRange(response.LoanServicingEventList);
            records.PayWithAmazonEventList.AddRange(response.PayWithAmazonEventList);
            records.PerformanceBondRefundEventList.AddRange(response.PerformanceBondRefundEventList.Where(performanceBondRefundEvents));
            records.RefundEventList.AddRange(response.RefundEventList.Where(shipmentEvents));
            records.RentalTransactionEventList.AddRange(response.RentalTransactionEventList.Where(rentalTransactionEvents));
            records.RetrochargeEventList.AddRange(response.RetrochargeEventList.Where(retrochargeEvents));
            records.ServiceFeeEventList.AddRange(response.ServiceFeeEventList);
            records.ServiceProviderCreditEventList.AddRange(response.ServiceProviderCreditEventList.Where(serviceProviderCreditEvents));
            records.ShipmentEventList.AddRange(response.ShipmentEventList.Where(shipmentEvents));
        }

        #endregion Events
    }
}
