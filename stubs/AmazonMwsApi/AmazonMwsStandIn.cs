// Stands in for Amazon Marketplace Web Service (MWS) at https://mws-eu.amazonservices.com,
// https://mws.amazonservices.com and https://mws.amazonservices.ca, for the calls the MWS connector
// makes: the query API (signed POSTs of Action=... parameters, XML answers) of Feeds and Reports
// (version 2009-01-01, at /), Orders (/Orders/2013-09-01), Products (/Products/2011-10-01) and
// Finances (/Finances/2015-05-01). It checks each call's signature (version 2, HmacSHA256) against
// the developer keys it knows and the seller's MWS auth token, and answers an MWS error otherwise.
// It keeps its sellers' orders with their items, listings (SKU, ASIN, EAN, title, price, quantity),
// financial events, the feeds it is sent and the reports it is asked for. A feed is processed
// (inventory, pricing, order fulfilment and product feeds change the listings and orders it keeps)
// when it is next listed after being reported in progress, and its processing report names each
// message with an error; a report is made from the listings or orders it keeps. Lists come a page at
// a time with a NextToken.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ApiStandIn;

namespace AmazonMwsApi
{
    public class AmazonMwsStandIn : StandInServer
    {
        public static readonly string[] Hosts = { "mws-eu.amazonservices.com", "mws.amazonservices.com", "mws.amazonservices.ca" };

        private static readonly string[] FeedTypes = { "_POST_INVENTORY_AVAILABILITY_DATA_", "_POST_PRODUCT_PRICING_DATA_", "_POST_ORDER_FULFILLMENT_DATA_", "_POST_PRODUCT_DATA_" };
        private static readonly string[] ReportTypes = { "_GET_MERCHANT_LISTINGS_DATA_", "_GET_MERCHANT_LISTINGS_ALL_DATA_", "_GET_FLAT_FILE_ALL_ORDERS_DATA_BY_ORDER_DATE_" };
        private static readonly string[] EventLists = { "ShipmentEventList", "RefundEventList", "GuaranteeClaimEventList", "ChargebackEventList", "PayWithAmazonEventList",
            "ServiceProviderCreditEventList", "RetrochargeEventList", "RentalTransactionEventList", "PerformanceBondRefundEventList", "ServiceFeeEventList",
            "DebtRecoveryEventList", "LoanServicingEventList", "AdjustmentEventList" };

        private readonly Dictionary<string, string> _developerKeys;
        private readonly Dictionary<string, string> _sellers = new Dictionary<string, string>();
        private readonly Dictionary<string, List<XElement>> _pages = new Dictionary<string, List<XElement>>();
        private long _lastId = 50000;

        /// <summary>Orders as XML, each with its OrderItems, by seller.</summary>
        public List<(string Seller, XElement Order)> Orders { get; } = new List<(string, XElement)>();
        public List<Listing> Listings { get; } = new List<Listing>();
        /// <summary>Financial events as XML, with the list they are in, by seller.</summary>
        public List<(string Seller, string List, XElement Event)> FinancialEvents { get; } = new List<(string, string, XElement)>();
        public List<Feed> Feeds { get; } = new List<Feed>();
        public List<ReportRequest> Reports { get; } = new List<ReportRequest>();

        /// <summary>Entries in each page of a list.</summary>
        public int PageSize { get; set; } = 100;

        /// <param name="developerKeys">The access key id and secret key of each developer account.</param>
        public AmazonMwsStandIn(Dictionary<string, string> developerKeys)
        {
            _developerKeys = developerKeys;
            Route("POST", "/", r => Answer(r, FeedsAndReports));
            Route("POST", "/Orders/2013-09-01", r => Answer(r, OrdersApi));
            Route("POST", "/Products/2011-10-01", r => Answer(r, ProductsApi));
            Route("POST", "/Finances/2015-05-01", r => Answer(r, FinancesApi));
            Start(Hosts);
        }

        #region Seeding

        public void Reset()
        {
            _sellers.Clear();
            _pages.Clear();
            Orders.Clear();
            Listings.Clear();
            FinancialEvents.Clear();
            Feeds.Clear();
            Reports.Clear();
            PageSize = 100;
            lock (Requests) Requests.Clear();
        }

        /// <summary>A seller who has given the developer the MWS auth token.</summary>
        public void AddSeller(string sellerId, string authToken) => _sellers[sellerId] = authToken;

        /// <summary>An order (an Order element, with an OrderItems element holding its OrderItem elements).</summary>
        public XElement AddOrder(string seller, string orderXml)
        {
            var order = XElement.Parse(orderXml);
            Orders.Add((seller, order));
            return order;
        }

        public Listing AddListing(string seller, string marketplaceId, string sku, string asin, string title, decimal price, int quantity, string ean = null)
        {
            var listing = new Listing { Seller = seller, MarketplaceId = marketplaceId, Sku = sku, Asin = asin, Title = title, Price = price, Quantity = quantity, Ean = ean };
            Listings.Add(listing);
            return listing;
        }

        /// <summary>A financial event (e.g. a ShipmentEvent element with its PostedDate) in the list of that name.</summary>
        public void AddFinancialEvent(string seller, string list, string eventXml) => FinancialEvents.Add((seller, list, XElement.Parse(eventXml)));

        public XElement Order(string amazonOrderId) => Orders.Select(o => o.Order).FirstOrDefault(o => Text(o, "AmazonOrderId") == amazonOrderId);

        #endregion

        #region Signature, seller and answers

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var p = Parameters(request);
            var key = Get(p, "AWSAccessKeyId");
            if (key == null || !_developerKeys.TryGetValue(key, out var secret))
            {
                return Error(401, "InvalidAccessKeyId", "The AWS Access Key Id you provided does not exist in our records.");
            }
            var canonical = string.Join("&", p.Where(e => e.Key != "Signature").OrderBy(e => e.Key, StringComparer.Ordinal)
                .Select(e => Encode(e.Key) + "=" + Encode(e.Value)));
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                var expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes("POST\n" + request.Host.ToLowerInvariant() + "\n" + request.Path + "\n" + canonical)));
                if (Get(p, "Signature") != expected || Get(p, "SignatureMethod") != "HmacSHA256" || Get(p, "SignatureVersion") != "2")
                {
                    return Error(403, "SignatureDoesNotMatch", "The request signature we calculated does not match the signature you provided.");
                }
            }
            var seller = Get(p, "SellerId") ?? Get(p, "Merchant");
            if (seller == null || !_sellers.TryGetValue(seller, out var token) || token != Get(p, "MWSAuthToken"))
            {
                return Error(401, "AccessDenied", "Access to requested resource is denied.");
            }
            return null;
        }

        /// <summary>The call's parameters: from the query of a feed upload, else from the form body.</summary>
        private static Dictionary<string, string> Parameters(StandInRequest request)
        {
            if (request.Query["Action"] != null)
            {
                return request.Query.AllKeys.ToDictionary(k => k, k => request.Query[k]);
            }
            return request.Text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split(new[] { '=' }, 2))
                .ToDictionary(f => Uri.UnescapeDataString(f[0]), f => f.Length > 1 ? Uri.UnescapeDataString(f[1]) : "");
        }

        private static string Encode(string value) => Uri.EscapeDataString(value).Replace("!", "%21").Replace("*", "%2A").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29");

        private static string Get(Dictionary<string, string> p, string name) => p.TryGetValue(name, out var value) && value != "" ? value : null;

        private static List<string> GetList(Dictionary<string, string> p, string prefix)
        {
            return p.Where(e => e.Key.StartsWith(prefix + ".")).OrderBy(e => int.Parse(e.Key.Substring(prefix.Length + 1))).Select(e => e.Value).ToList();
        }

        private static DateTime? Date(string value) => value == null ? (DateTime?)null : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);

        private static string Text(XElement element, string name) => element.Element(name)?.Value;

        private static string Iso(DateTime date) => date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        private class MwsError : Exception
        {
            public int Status { get; }
            public string Code { get; }

            public MwsError(int status, string code, string message) : base(message)
            {
                Status = status;
                Code = code;
            }
        }

        private static StandInResponse Error(int status, string code, string message)
        {
            var xml = new XElement("ErrorResponse", new XElement("Error", new XElement("Type", "Sender"), new XElement("Code", code), new XElement("Message", message)),
                new XElement("RequestID", Guid.NewGuid()));
            return Xml(xml, status);
        }

        private static StandInResponse Xml(XElement xml, int status = 200) => Document(Encoding.UTF8.GetBytes(xml.ToString(SaveOptions.DisableFormatting)), "text/xml", status);

        private static StandInResponse Document(byte[] content, string contentType, int status = 200)
        {
            var response = new StandInResponse { Status = status, Content = content, ContentType = contentType };
            using (var md5 = MD5.Create())
            {
                response.Headers["Content-MD5"] = Convert.ToBase64String(md5.ComputeHash(content));
            }
            return response;
        }

        /// <summary>Runs the action; its Result content (or a whole document) becomes the answer.</summary>
        private StandInResponse Answer(StandInRequest request, Func<string, Dictionary<string, string>, StandInRequest, object> api)
        {
            var p = Parameters(request);
            var action = Get(p, "Action");
            try
            {
                var result = api(action, p, request);
                if (result is StandInResponse document) return document;
                var response = new XElement(action + "Response");
                if (result is XElement[] results) response.Add(results);
                else response.Add(new XElement(action + "Result", result));
                response.Add(new XElement("ResponseMetadata", new XElement("RequestId", Guid.NewGuid())));
                return Xml(response);
            }
            catch (MwsError ex)
            {
                return Error(ex.Status, ex.Code, ex.Message);
            }
        }

        private static MwsError Invalid(string message) => new MwsError(400, "InvalidParameterValue", message);

        private string NextId() => (++_lastId).ToString(CultureInfo.InvariantCulture);

        /// <summary>The first page of the entries, and the token of the rest (null when none is left).</summary>
        private (List<XElement> Page, XElement NextToken) Page(List<XElement> entries)
        {
            XElement token = null;
            if (entries.Count > PageSize)
            {
                var id = Guid.NewGuid().ToString("N");
                _pages[id] = entries.Skip(PageSize).ToList();
                token = new XElement("NextToken", id);
            }
            return (entries.Take(PageSize).ToList(), token);
        }

        private List<XElement> Rest(Dictionary<string, string> p)
        {
            var token = Get(p, "NextToken");
            if (token == null || !_pages.TryGetValue(token, out var rest)) throw Invalid("Invalid NextToken.");
            _pages.Remove(token);
            return rest;
        }

        #endregion

        #region Orders

        private object OrdersApi(string action, Dictionary<string, string> p, StandInRequest request)
        {
            var seller = Get(p, "SellerId");
            var orders = Orders.Where(o => o.Seller == seller).Select(o => o.Order).ToList();
            switch (action)
            {
                case "ListOrders":
                    var marketplaces = GetList(p, "MarketplaceId.Id");
                    var statuses = GetList(p, "OrderStatus.Status");
                    var channels = GetList(p, "FulfillmentChannel.Channel");
                    var after = Date(Get(p, "LastUpdatedAfter"));
                    var before = Date(Get(p, "LastUpdatedBefore")) ?? DateTime.MaxValue;
                    if (marketplaces.Count == 0) throw Invalid("MarketplaceId is required.");
                    if (after == null) throw Invalid("LastUpdatedAfter or CreatedAfter is required.");
                    if (after >= before) throw Invalid("LastUpdatedAfter must be before LastUpdatedBefore.");
                    var found = orders.Where(o => marketplaces.Contains(Text(o, "MarketplaceId")) && (statuses.Count == 0 || statuses.Contains(Text(o, "OrderStatus")))
                            && (channels.Count == 0 || channels.Contains(Text(o, "FulfillmentChannel"))))
                        .Where(o => Date(Text(o, "LastUpdateDate")) >= after && Date(Text(o, "LastUpdateDate")) < before)
                        .OrderBy(o => Date(Text(o, "LastUpdateDate"))).Select(WithoutItems).ToList();
                    return OrderPage("Orders", found);
                case "ListOrdersByNextToken":
                    return OrderPage("Orders", Rest(p));
                case "GetOrder":
                    var ids = GetList(p, "AmazonOrderId.Id");
                    if (ids.Count == 0 || ids.Count > 50) throw Invalid("Between 1 and 50 AmazonOrderId values are required.");
                    return new XElement("Orders", orders.Where(o => ids.Contains(Text(o, "AmazonOrderId"))).Select(WithoutItems));
                case "ListOrderItems":
                    var order = orders.FirstOrDefault(o => Text(o, "AmazonOrderId") == Get(p, "AmazonOrderId"));
                    if (order == null) throw Invalid($"Invalid AmazonOrderId: {Get(p, "AmazonOrderId")}");
                    var items = order.Element("OrderItems")?.Elements("OrderItem").Select(i => new XElement(i)).ToList() ?? new List<XElement>();
                    return new object[] { OrderPage("OrderItems", items), new XElement("AmazonOrderId", Get(p, "AmazonOrderId")) };
                case "ListOrderItemsByNextToken":
                    return OrderPage("OrderItems", Rest(p));
            }
            throw Invalid($"Unknown action {action}.");
        }

        private static XElement WithoutItems(XElement order)
        {
            var copy = new XElement(order);
            copy.Element("OrderItems")?.Remove();
            return copy;
        }

        private object[] OrderPage(string list, List<XElement> entries)
        {
            var (page, token) = Page(entries);
            return new object[] { token, new XElement(list, page) };
        }

        #endregion

        #region Products

        private object ProductsApi(string action, Dictionary<string, string> p, StandInRequest request)
        {
            if (action != "GetMatchingProductForId") throw Invalid($"Unknown action {action}.");
            var seller = Get(p, "SellerId");
            var marketplace = Get(p, "MarketplaceId");
            var idType = Get(p, "IdType");
            var ids = GetList(p, "IdList.Id");
            if (ids.Count == 0 || ids.Count > 5) throw Invalid("Between 1 and 5 values of IdList are required.");
            Func<Listing, string> key;
            switch (idType)
            {
                case "ASIN": key = l => l.Asin; break;
                case "SellerSKU": key = l => l.Seller == seller ? l.Sku : null; break;
                case "EAN": key = l => l.Ean; break;
                default: throw Invalid($"Invalid IdType: {idType}");
            }
            return ids.Select(id =>
            {
                var result = new XElement("GetMatchingProductForIdResult", new XAttribute("Id", id), new XAttribute("IdType", idType));
                var listing = Listings.FirstOrDefault(l => l.MarketplaceId == marketplace && key(l) == id);
                if (listing == null)
                {
                    result.Add(new XAttribute("status", "ClientError"), new XElement("Error", new XElement("Type", "Sender"), new XElement("Code", "InvalidParameterValue"),
                        new XElement("Message", $"Invalid {idType} identifier {id} for marketplace {marketplace}")));
                }
                else
                {
                    result.Add(new XAttribute("status", "Success"), new XElement("Products", new XElement("Product",
                        new XElement("Identifiers", new XElement("MarketplaceASIN", new XElement("MarketplaceId", marketplace), new XElement("ASIN", listing.Asin))),
                        new XElement("AttributeSets", new XElement("ItemAttributes", new XElement("Title", listing.Title))),
                        new XElement("Relationships"), new XElement("SalesRankings"))));
                }
                return result;
            }).ToArray();
        }

        #endregion

        #region Finances

        private object FinancesApi(string action, Dictionary<string, string> p, StandInRequest request)
        {
            List<XElement> events;
            if (action == "ListFinancialEvents")
            {
                var orderId = Get(p, "AmazonOrderId");
                var after = Date(Get(p, "PostedAfter"));
                var before = Date(Get(p, "PostedBefore")) ?? DateTime.MaxValue;
                if (orderId == null && after == null) throw Invalid("One of AmazonOrderId, FinancialEventGroupId or PostedAfter is required.");
                events = FinancialEvents.Where(e => e.Seller == Get(p, "SellerId"))
                    .Where(e => orderId != null ? Text(e.Event, "AmazonOrderId") == orderId : Date(Text(e.Event, "PostedDate")) >= after && Date(Text(e.Event, "PostedDate")) < before)
                    .Select(e => new XElement(e.List, new XElement(e.Event))).ToList();
            }
            else if (action == "ListFinancialEventsByNextToken")
            {
                events = Rest(p);
            }
            else
            {
                throw Invalid($"Unknown action {action}.");
            }
            var (page, token) = Page(events);
            return new object[] { token, new XElement("FinancialEvents", EventLists.Select(list => new XElement(list, page.Where(e => e.Name == list).Select(e => e.Elements().First())))) };
        }

        #endregion

        #region Feeds and reports

        private object FeedsAndReports(string action, Dictionary<string, string> p, StandInRequest request)
        {
            var seller = Get(p, "Merchant");
            switch (action)
            {
                case "SubmitFeed":
                    var feedType = Get(p, "FeedType");
                    if (!FeedTypes.Contains(feedType)) throw Invalid($"Invalid FeedType: {feedType}");
                    using (var md5 = MD5.Create())
                    {
                        if (request.Headers["Content-MD5"] != Convert.ToBase64String(md5.ComputeHash(request.Body)))
                        {
                            throw new MwsError(400, "ContentMD5DoesNotMatch", "The Content-MD5 HTTP header you passed for your feed did not match the Content-MD5 we calculated for your feed.");
                        }
                    }
                    var feed = new Feed { Id = NextId(), Seller = seller, FeedType = feedType, Content = request.Text, MarketplaceIds = GetList(p, "MarketplaceIdList.Id"), Submitted = DateTime.UtcNow, Status = "_SUBMITTED_" };
                    Feeds.Add(feed);
                    return Info(feed);
                case "GetFeedSubmissionList":
                    var ids = GetList(p, "FeedSubmissionIdList.Id");
                    var from = Date(Get(p, "SubmittedFromDate")) ?? DateTime.MinValue;
                    var to = Date(Get(p, "SubmittedToDate")) ?? DateTime.MaxValue;
                    var feeds = Feeds.Where(f => f.Seller == seller && (ids.Count == 0 || ids.Contains(f.Id)) && f.Submitted >= from && f.Submitted <= to).ToList();
                    feeds.ForEach(Advance);
                    return FeedPage(feeds.Select(Info).ToList());
                case "GetFeedSubmissionListByNextToken":
                    return FeedPage(Rest(p));
                case "GetFeedSubmissionResult":
                    var done = Feeds.FirstOrDefault(f => f.Seller == seller && f.Id == Get(p, "FeedSubmissionId"));
                    if (done == null) throw Invalid($"Invalid FeedSubmissionId: {Get(p, "FeedSubmissionId")}");
                    if (done.Status != "_DONE_") throw new MwsError(400, "FeedProcessingResultNotReady", "Feed Submission Result is not ready for Feed " + done.Id);
                    return Document(Encoding.UTF8.GetBytes(done.ProcessingReport), "text/xml");
                case "RequestReport":
                    var reportType = Get(p, "ReportType");
                    if (!ReportTypes.Contains(reportType)) throw Invalid($"Report type {reportType} is not served.");
                    var report = new ReportRequest
                    {
                        Id = NextId(), Seller = seller, ReportType = reportType, MarketplaceIds = GetList(p, "MarketplaceIdList.Id"),
                        StartDate = Date(Get(p, "StartDate")), EndDate = Date(Get(p, "EndDate")), Status = "_SUBMITTED_"
                    };
                    Reports.Add(report);
                    return Info(report);
                case "GetReportRequestList":
                case "GetReportList":
                    var requestIds = GetList(p, "ReportRequestIdList.Id");
                    var reports = Reports.Where(r => r.Seller == seller && (requestIds.Count == 0 || requestIds.Contains(r.Id))).ToList();
                    if (action == "GetReportList")
                    {
                        return reports.Where(r => r.ReportId != null).Select(r => new XElement("ReportInfo", new XElement("ReportId", r.ReportId), new XElement("ReportType", r.ReportType), new XElement("ReportRequestId", r.Id)));
                    }
                    reports.ForEach(Advance);
                    return reports.Select(Info);
                case "GetReport":
                    var made = Reports.FirstOrDefault(r => r.Seller == seller && r.ReportId != null && r.ReportId == Get(p, "ReportId"));
                    if (made == null) throw Invalid($"Invalid ReportId: {Get(p, "ReportId")}");
                    return Document(Encoding.UTF8.GetBytes(made.Content), "text/plain; charset=utf-8");
            }
            throw Invalid($"Unknown action {action}.");
        }

        private object[] FeedPage(List<XElement> entries)
        {
            var (page, token) = Page(entries);
            return new object[] { token, new XElement("HasNext", token != null ? "true" : "false"), page };
        }

        private static XElement Info(Feed feed) => new XElement("FeedSubmissionInfo", new XElement("FeedSubmissionId", feed.Id), new XElement("FeedType", feed.FeedType),
            new XElement("SubmittedDate", Iso(feed.Submitted)), new XElement("FeedProcessingStatus", feed.Status),
            feed.Completed == null ? null : new XElement("CompletedProcessingDate", Iso(feed.Completed.Value)));

        private static XElement Info(ReportRequest report) => new XElement("ReportRequestInfo", new XElement("ReportRequestId", report.Id), new XElement("ReportType", report.ReportType),
            new XElement("ReportProcessingStatus", report.Status), report.ReportId == null ? null : new XElement("GeneratedReportId", report.ReportId));

        /// <summary>A feed listed while submitted goes in progress; listed again, it is processed.</summary>
        private void Advance(Feed feed)
        {
            if (feed.Status == "_SUBMITTED_")
            {
                feed.Status = "_IN_PROGRESS_";
            }
            else if (feed.Status == "_IN_PROGRESS_")
            {
                Process(feed);
                feed.Status = "_DONE_";
                feed.Completed = DateTime.UtcNow;
            }
        }

        private void Process(Feed feed)
        {
            var results = new List<XElement>();
            var processed = 0;
            try
            {
                foreach (var message in XDocument.Parse(feed.Content).Root.Elements("Message"))
                {
                    processed++;
                    var error = Apply(feed, message);
                    if (error != null)
                    {
                        results.Add(new XElement("Result", new XElement("MessageID", Text(message, "MessageID")), new XElement("ResultCode", "Error"),
                            new XElement("ResultMessageCode", "8560"), new XElement("ResultDescription", error)));
                    }
                }
            }
            catch (XmlException ex)
            {
                results.Add(new XElement("Result", new XElement("MessageID", "0"), new XElement("ResultCode", "Error"), new XElement("ResultMessageCode", "5000"),
                    new XElement("ResultDescription", "XML Parsing Fatal Error: " + ex.Message)));
            }
            feed.ProcessingReport = new XElement("AmazonEnvelope",
                new XElement("Header", new XElement("DocumentVersion", "1.02"), new XElement("MerchantIdentifier", feed.Seller)),
                new XElement("MessageType", "ProcessingReport"),
                new XElement("Message", new XElement("MessageID", "1"), new XElement("ProcessingReport",
                    new XElement("DocumentTransactionID", feed.Id), new XElement("StatusCode", "Complete"),
                    new XElement("ProcessingSummary", new XElement("MessagesProcessed", processed), new XElement("MessagesSuccessful", processed - results.Count),
                        new XElement("MessagesWithError", results.Count), new XElement("MessagesWithWarning", 0)),
                    results))).ToString();
        }

        /// <summary>Applies one message of the feed; returns what is wrong with it, or null.</summary>
        private string Apply(Feed feed, XElement message)
        {
            var listings = Listings.Where(l => l.Seller == feed.Seller && (feed.MarketplaceIds.Count == 0 || feed.MarketplaceIds.Contains(l.MarketplaceId))).ToList();
            switch (feed.FeedType)
            {
                case "_POST_INVENTORY_AVAILABILITY_DATA_":
                    var inventory = message.Element("Inventory");
                    var stocked = listings.Where(l => l.Sku == Text(inventory, "SKU")).ToList();
                    if (stocked.Count == 0) return $"The SKU '{Text(inventory, "SKU")}' does not match any SKU in our records.";
                    if (!int.TryParse(Text(inventory, "Quantity"), out var quantity) || quantity < 0) return $"The Quantity '{Text(inventory, "Quantity")}' is not a whole number of zero or more.";
                    stocked.ForEach(l => l.Quantity = quantity);
                    return null;
                case "_POST_PRODUCT_PRICING_DATA_":
                    var price = message.Element("Price");
                    var priced = listings.Where(l => l.Sku == Text(price, "SKU")).ToList();
                    if (priced.Count == 0) return $"The SKU '{Text(price, "SKU")}' does not match any SKU in our records.";
                    if (!decimal.TryParse(Text(price, "StandardPrice"), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0) return $"The StandardPrice '{Text(price, "StandardPrice")}' is not a price above zero.";
                    priced.ForEach(l => l.Price = amount);
                    return null;
                case "_POST_ORDER_FULFILLMENT_DATA_":
                    var fulfilment = message.Element("OrderFulfillment");
                    var order = Orders.Where(o => o.Seller == feed.Seller).Select(o => o.Order).FirstOrDefault(o => Text(o, "AmazonOrderId") == Text(fulfilment, "AmazonOrderID"));
                    if (order == null) return $"The order id '{Text(fulfilment, "AmazonOrderID")}' was not found in our records.";
                    order.SetElementValue("OrderStatus", "Shipped");
                    order.SetElementValue("LastUpdateDate", Iso(DateTime.UtcNow));
                    order.SetElementValue("NumberOfItemsShipped", order.Descendants("QuantityOrdered").Sum(q => int.Parse(q.Value)));
                    order.SetElementValue("NumberOfItemsUnshipped", 0);
                    return null;
                default:
                    var product = message.Element("Product");
                    var sku = Text(product, "SKU");
                    if (string.IsNullOrEmpty(sku)) return "A Product needs a SKU.";
                    var listing = listings.FirstOrDefault(l => l.Sku == sku);
                    if (listing == null)
                    {
                        foreach (var marketplace in feed.MarketplaceIds)
                        {
                            listing = AddListing(feed.Seller, marketplace, sku, "B0" + NextId(), null, 0, 0);
                        }
                    }
                    listings = Listings.Where(l => l.Seller == feed.Seller && l.Sku == sku).ToList();
                    listings.ForEach(l => l.Title = product.Element("DescriptionData")?.Element("Title")?.Value ?? l.Title);
                    if (product.Element("StandardProductID") is XElement id && Text(id, "Type") == "EAN") listings.ForEach(l => l.Ean = Text(id, "Value"));
                    return null;
            }
        }

        /// <summary>A report request listed while submitted goes in progress; listed again, its report is made.</summary>
        private void Advance(ReportRequest report)
        {
            if (report.Status == "_SUBMITTED_")
            {
                report.Status = "_IN_PROGRESS_";
                return;
            }
            if (report.Status != "_IN_PROGRESS_") return;
            var rows = new List<string>();
            if (report.ReportType == "_GET_FLAT_FILE_ALL_ORDERS_DATA_BY_ORDER_DATE_")
            {
                rows.Add("amazon-order-id\tpurchase-date\torder-status\tsku\tquantity\titem-price");
                var start = report.StartDate ?? DateTime.UtcNow.AddDays(-30);
                var end = report.EndDate ?? DateTime.UtcNow;
                foreach (var order in Orders.Where(o => o.Seller == report.Seller).Select(o => o.Order)
                    .Where(o => (report.MarketplaceIds.Count == 0 || report.MarketplaceIds.Contains(Text(o, "MarketplaceId"))) && Date(Text(o, "PurchaseDate")) >= start && Date(Text(o, "PurchaseDate")) <= end))
                {
                    foreach (var item in order.Element("OrderItems")?.Elements("OrderItem") ?? Enumerable.Empty<XElement>())
                    {
                        rows.Add(string.Join("\t", Text(order, "AmazonOrderId"), Text(order, "PurchaseDate"), Text(order, "OrderStatus"), Text(item, "SellerSKU"),
                            Text(item, "QuantityOrdered"), item.Element("ItemPrice")?.Element("Amount")?.Value));
                    }
                }
            }
            else
            {
                rows.Add("item-name\tseller-sku\tprice\tquantity\tasin1");
                rows.AddRange(Listings.Where(l => l.Seller == report.Seller && (report.MarketplaceIds.Count == 0 || report.MarketplaceIds.Contains(l.MarketplaceId))
                        && (report.ReportType == "_GET_MERCHANT_LISTINGS_ALL_DATA_" || l.Quantity > 0))
                    .Select(l => string.Join("\t", l.Title, l.Sku, l.Price.ToString("0.00", CultureInfo.InvariantCulture), l.Quantity, l.Asin)));
            }
            if (rows.Count == 1)
            {
                report.Status = "_DONE_NO_DATA_";
                return;
            }
            report.Status = "_DONE_";
            report.ReportId = NextId();
            report.Content = string.Join("\n", rows) + "\n";
        }

        #endregion
    }

    public class Listing
    {
        public string Seller { get; set; }
        public string MarketplaceId { get; set; }
        public string Sku { get; set; }
        public string Asin { get; set; }
        public string Ean { get; set; }
        public string Title { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
    }

    public class Feed
    {
        public string Id { get; set; }
        public string Seller { get; set; }
        public string FeedType { get; set; }
        public string Content { get; set; }
        public List<string> MarketplaceIds { get; set; }
        public DateTime Submitted { get; set; }
        public DateTime? Completed { get; set; }
        public string Status { get; set; }
        public string ProcessingReport { get; set; }
    }

    public class ReportRequest
    {
        public string Id { get; set; }
        public string Seller { get; set; }
        public string ReportType { get; set; }
        public List<string> MarketplaceIds { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Status { get; set; }
        public string ReportId { get; set; }
        public string Content { get; set; }
    }
}
