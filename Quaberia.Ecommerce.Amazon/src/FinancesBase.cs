/*
 * Downloads financial events from the MWS Finances API for the enabled regions, turns each
 * shipment event into a Finance record and serializes all records to the output file. Subclasses
 * choose which shipment events to read, how each item is totalled and which finance type is
 * stamped on it. RunTask runs North America and then Europe through Get. Get either loops over the
 * given order IDs or uses a posted-date window, and each request pages through NextToken
 * recursively. AddRecords filters shipments by marketplace suffix against the channel flags. After
 * a run with no exception, DownloadFrom moves to the run's start time, so the next run continues
 * from there.
 */
using MWSFinancesService;
using MWSFinancesService.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Helpers;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    public abstract class FinancesBase : AmazonBase
    {
        #region PROPERTIES
        [Category("Export Settings")]
        [DisplayName("Export From")]
        [Description("The rolling dates to export data from.")]
        public DateTime DownloadFrom { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export To")]
        [Description("Optionally export records up to a certain date.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DownloadToSettings DownloadToSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Order IDs")]
        [Description("Optionally provide a specific order ID or list of order IDs to export data for.")]
        public QuaberiaObject OrderIds { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Detailed")]
        [Description("Download detailed record information from Amazon MWS.")]
        public bool DownloadDetailed { get; set; }
        #endregion

        /// <summary>
        /// Milliseconds slept once at the start of RunTask before any request; no value is assigned
        /// in this class.
        /// </summary>
        protected int _apiDelay;
        protected int _requestCount;

        /// <summary>
        /// Replaced with a new instance before each region's download.
        /// </summary>
        private ThrottlingHelper _throttlingHelper;
        /// <summary>
        /// Copy of DownloadToEnabled taken at the start of RunTask and read by Get for the
        /// PostedBefore bound.
        /// </summary>
        private bool _downloadTo;

        /// <summary>
        /// Supplies each item's total; the record total is the sum of these values.
        /// </summary>
        protected abstract double CalculateTotal(ShipmentItem item);

        /// <summary>
        /// Chooses which shipment event list of a page becomes records.
        /// </summary>
        protected abstract List<ShipmentEvent> GetShipmentEvents(FinancialEvents financialEvents);

        protected abstract FinanceTypeEnum Type();

        /// <summary>
        /// The default DownloadFrom is one minute before construction, so the first run only covers
        /// events posted since then.
        /// </summary>
        public FinancesBase(string type) : base(type)
        {
            DownloadFrom = DateTime.Now.AddMinutes(-1);
            DownloadToSettings = new DownloadToSettings();
            OrderIds = new QuaberiaObject();
        }

        protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnObject = new QuaberiaObject();
            var records = new List<Finance>();

            _downloadTo = DownloadToSettings.DownloadToEnabled;

            try
            {
                System.Threading.Thread.Sleep(_apiDelay);

                if (_downloadTo)
                {
                    // Equal dates pass the check; only an end that comes before the start is
                    // rejected.
                    if (DownloadToSettings.DownloadToDate.Ticks < DownloadFrom.Ticks)
                    {
                        throw new Exception("Your download to date must be after your download from date.");
                    }
                }

                using (var file = OutputFile.OpenWrite())
                {
                    // Captured before any request, so events posted during the download fall after
                    // the new DownloadFrom and are picked up by the next run.
                    var startDate = DateTime.Now;

                    if (Channels.IsAnyNaChannelEnabled && ShouldProcessRegion(Region.NA))
                    {
                        var client = CreateClient("https://mws.amazonservices.ca", "YOUR_NA_ACCESS_KEY", "YOUR_NA_SECRET_KEY", UseProxy, log);

                        _throttlingHelper = new ThrottlingHelper();

                        // North America credentials and seller ID are looked up under the CA
                        // service URL.
                        Get(client, _connection.GetAuthToken(ServiceUrl.CA), records, ServiceUrl.CA);

                        log.Info("Exporting financials from " + "North America");
                    }

                    if (Channels.IsAnyEuChannelEnabled && ShouldProcessRegion(Region.EU))
                    {
                        var client = CreateClient("https://mws-eu.amazonservices.com", "YOUR_EU_ACCESS_KEY", "YOUR_EU_SECRET_KEY", UseProxy, log);

                        _throttlingHelper = new ThrottlingHelper();

                        Get(client, _connection.GetAuthToken(ServiceUrl.UK), records, ServiceUrl.UK);

                        log.Info("Exporting financials from " + "Europe");
                    }

                    // Records from both regions go into a single serialized list.
                    SerializeStreamHelper.Serialize(file, records);

                    // Reached only if no exception was thrown, so a failed run keeps the old start
                    // date and retries the same window.
                    DownloadFrom = startDate;
                }

                returnObject = OutputFile.ToTaskReturnFile();

                LastResult = (ResultCode.Success);
            }
            catch (Exception ex)
            {
                // Every failure, including the date check, is logged here and not rethrown. The
                // returned object stays empty and LastResult is not set to Success.
                log.Error(ex);
            }

            return returnObject;
        }

        public static MWSFinancesServiceClient CreateClient(string url, string access, string secret, bool useProxy, ILog log)
        {
            var config = new MWSFinancesServiceConfig();

            config.ServiceURL = url;

            if (useProxy)
            {
                // The proxy host and port come from the runtime variables PROXY_ADDRESS and
                // PROXY_PORT.
                config.ProxyHost = RunTime.Variables.Search("PROXY_ADDRESS");
                config.ProxyPort = RunTime.Variables.SearchInt("PROXY_PORT");

                log.Debug(string.Format("Connecting to Amazon MWS via proxy {0}, port {1}", config.ProxyHost, config.ProxyPort));
            }

            // Return the client
            return new MWSFinancesServiceClient(access, secret, "Quaberia", "1.0", config);
        }

        private void Get(MWSFinancesServiceClient client, string token, List<Finance> records, ServiceUrl channel)
        {
            var request = new ListFinancialEventsRequest();

            request.MWSAuthToken = token;
            request.SellerId = _connection.GetSellerId(channel);

            if (OrderIds.HasValue)
            {
                // The order IDs are either a list value or a comma-separated string, for example
                // "A, B" becomes ["A","B"]. Empty entries such as those in "A,,B" are kept.
                var list = OrderIds.Type == QuaberiaObjectType.ListValue ? (List<string>)OrderIds : ((string)OrderIds).Split(',').Select(s => s.Trim()).ToList();

                for (var i = 0; i < list.Count; i++)
                {
                    var orderId = list[i];

                    // One request object is reused and only the order ID changes; no date bounds
                    // are set in this branch.
                    request.AmazonOrderId = orderId;
                    GetFinancialRecords(client, records, token, request, channel);

                    // For example, with 4 order IDs progress goes 25, 50, 75 and 100.
                    Parent.Progress.Update((int)(((double)(i + 1) / (double)list.Count) * 100));
                }
            }
            else
            {
                // DownloadFrom and the end date are local times and are converted to UTC for the
                // API.
                request.PostedAfter = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom);

                if (_downloadTo)
                {
                    request.PostedBefore = TimeZoneInfo.ConvertTimeToUtc(DownloadToSettings.DownloadToDate);
                }

                GetFinancialRecords(client, records, token, request, channel);
            }
        }

        private void GetFinancialRecords(MWSFinancesServiceClient client, List<Finance> records, string token, ListFinancialEventsRequest request, ServiceUrl channel)
        {
            // First page of results; a null response adds nothing and stops paging.
            var response = _throttlingHelper.SendRequest(r => client.ListFinancialEvents(r), request, Parent.Log);

            string nextToken = null;

            if (response != null)
            {
                AddRecords(records, response.ListFinancialEventsResult.FinancialEvents);

                // A missing token becomes empty, which ends paging.
                nextToken = response.ListFinancialEventsResult.NextToken ?? string.Empty;
            }

            if (!string.IsNullOrEmpty(nextToken))
            {
                // Each further page adds one level of recursion, so the call depth grows with the
                // number of pages.
                GetFinancialRecords(client, records, token, nextToken, channel);
            }
        }

        private void GetFinancialRecords(MWSFinancesServiceClient client, List<Finance> records, string token, string nextToken, ServiceUrl channel)
        {
            Parent.Log.Debug("Downloading next page");

            var request = new ListFinancialEventsByNextTokenRequest();

            request.MWSAuthToken = token;
            request.SellerId = _connection.GetSellerId(channel);
            request.NextToken = nextToken;

            // A failed page is logged and the error is passed on, so the run fails and the same
            // window is retried next run.
            try
            {
                // A failed page stops the whole download for this request; records from earlier
                // pages stay in the list.
                var response = _throttlingHelper.SendRequest(r => client.ListFinancialEventsByNextToken(r), request, Parent.Log);

                if (response != null)
                {
                    AddRecords(records, response.ListFinancialEventsByNextTokenResult.FinancialEvents);

                    nextToken = response.ListFinancialEventsByNextTokenResult.NextToken ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                Parent.Log.Error(ex);
                throw;
            }

            if (!string.IsNullOrEmpty(nextToken))
            {
                GetFinancialRecords(client, records, token, nextToken, channel);
            }
        }

        private void AddRecords(List<Finance> records, FinancialEvents financialEvents)
        {
            // A shipment that fails to convert is counted in ErrorCount and logged, and the
            // remaining shipments are still processed.
            var shipments = GetShipmentEvents(financialEvents);

            foreach (var shipment in shipments)
            {
                try
                {
                    AddRecord(records, shipment);
                }
                catch (Exception ex)
                {
                    ErrorCount++;
                    Parent.Log.Error(ex);
                }
            }
        }

        private void AddRecord(List<Finance> records, ShipmentEvent shipment)
        {
            var include = false;

            // Takes the text after the last dot, so "Amazon.co.uk" gives "uk" and "Amazon.com"
            // gives "com", which is matched to US below. A name with no dot is used whole.
            var channel = shipment.MarketplaceName.Substring(shipment.MarketplaceName.LastIndexOf(".") + 1);

            // Each check runs only while include is still false, and at most one suffix can match;
            // an unknown suffix or a disabled channel drops the shipment.
            if (channel == "ca")
            {
                include = Channels.CA;
            }

            if (!include && channel == "de")
            {
                include = Channels.DE;
            }

            if (!include && channel == "eg")
            {
                include = Channels.EG;
            }

            if (!include && channel == "es")
            {
                include = Channels.ES;
            }

            if (!include && channel == "fr")
            {
                include = Channels.FR;
            }

            if (!include && channel == "it")
            {
                include = Channels.IT;
            }

            if (!include && channel == "nl")
            {
                include = Channels.NL;
            }

            if (!include && channel == "sa")
            {
                include = Channels.SA;
            }

            if (!include && channel == "tr")
            {
                include = Channels.TR;
            }

            if (!include && channel == "uk")
            {
                include = Channels.UK;
            }

            if (!include && (channel == "us" || channel == "com"))
            {
                include = Channels.US;
            }

            if (include)
            {
                Finance finance = new Finance();
                finance.AmazonOrderId = shipment.AmazonOrderId;
                finance.FinanceType = Type();
                finance.MarketplaceName = shipment.MarketplaceName;

                // Adjustment items are appended onto the shipment's own item list, so adjustments
                // are totalled together with shipped items.
                var items = shipment.ShipmentItemList;
                items.AddRange(shipment.ShipmentItemAdjustmentList);

                foreach (var it in items)
                {
                    var fi = new FinanceItem(it.OrderItemId, it.SellerSKU, it.QuantityShipped, CalculateTotal(it));
                    finance.FinanceItems.Add(fi);
                }

                // The total is computed before the items may be cleared, so records without detail
                // still carry their total.
                finance.Total = finance.FinanceItems.Sum(item => item.Total);

                if (DownloadDetailed)
                {
                    finance.PostedDate = shipment.PostedDate;
                }
                else
                {
                    finance.FinanceItems.Clear();
                }

                records.Add(finance);

                // InCount counts included shipments, not items.
                InCount++;
            }
        }
    }
}
