// Stands in for the eBay trading API (SOAP at https://api.ebay.com/wsapi) of one seller, for the
// calls the eBay connector makes: GetItem, GetSellerList (start or end time window, SKUs,
// variations, pages), GetMyeBaySelling (the active listings, page by page), GetOrders (by order id,
// or completed orders modified in a time window, page by page) and ReviseInventoryStatus (quantity
// and price of a listing or of one of its variations, found by item id and/or SKU). It keeps the
// listings and orders in its store and answers from them. A call without the seller's token, or
// whose call name in the URL differs from the request, is answered with a SOAP fault; a request it
// cannot carry out is answered with Ack Failure and its errors. It also stands in for the seller's
// sign-in (Auth'n'Auth): GetSessionID (with the application's keys alone) issues a session, the
// sign-in page (https://signin.ebay.com/ws/eBayISAPI.dll?SignIn&RuName=..&SessID=..) signs the seller
// in to it and sends the browser on to the accept page with isAuthSuccessful=true, and FetchToken
// answers the seller's token once for a session that signed in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace EbayApi
{
    public class EbayStandIn : StandInServer
    {
        public const string Host = "api.ebay.com", SignInHost = "signin.ebay.com";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace E = "urn:ebay:apis:eBLBaseComponents";

        /// <summary>The seller's token, as a finished sign-in gives it.</summary>
        public string Token { get; }

        /// <summary>The sign-in sessions GetSessionID issued, and whether the seller has signed in to each.</summary>
        private readonly Dictionary<string, bool> _sessions = new Dictionary<string, bool>();

        public EbayStandIn(string token)
        {
            Token = token;
            Route("POST", "/wsapi", Call);
            Route("GET", "/ws/eBayISAPI.dll", SignInPage);
            Start(Host, SignInHost);
        }

        /// <summary>Empties the listings and orders and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Lists an item (with its variations' SKUs and quantities, if any) from start to end.</summary>
        public JObject AddItem(string sku, int quantity, double price, DateTime start, DateTime end, params (string Sku, int Quantity)[] variations)
        {
            var item = new JObject
            {
                ["ItemID"] = (110000000000 + Store.NextId()).ToString(),
                ["SKU"] = sku,
                ["Quantity"] = quantity,
                ["StartPrice"] = price,
                ["StartTime"] = start.ToUniversalTime(),
                ["EndTime"] = end.ToUniversalTime(),
                ["Variations"] = new JArray(variations.Select(v => new JObject { ["SKU"] = v.Sku, ["Quantity"] = v.Quantity }))
            };
            Store["items"].Add(item);
            return item;
        }

        /// <summary>An order of the listed items, with its status, creation and last change times.</summary>
        public JObject AddOrder(string orderId, string status, DateTime created, DateTime modified, params string[] itemIds)
        {
            var order = new JObject
            {
                ["OrderID"] = orderId,
                ["OrderStatus"] = status,
                ["CreatedTime"] = created.ToUniversalTime(),
                ["LastModifiedTime"] = modified.ToUniversalTime(),
                ["ItemIDs"] = new JArray(itemIds)
            };
            Store["orders"].Add(order);
            return order;
        }

        public JObject Item(string itemId) => Store["items"].FirstOrDefault(i => (string)i["ItemID"] == itemId);

        private StandInResponse Call(StandInRequest request)
        {
            var envelope = XDocument.Parse(request.Text).Root;
            var token = (string)envelope.Element(Soap + "Header")?.Element(E + "RequesterCredentials")?.Element(E + "eBayAuthToken");
            var call = envelope.Element(Soap + "Body").Elements().First();
            var name = call.Name.LocalName.Replace("Request", "");
            // The sign-in calls are made with the application's keys alone.
            if (token != Token && name != "GetSessionID" && name != "FetchToken")
            {
                return Fault("Invalid IAF token.");
            }
            if (request.Query["callname"] != name)
            {
                return Fault($"The API call \"{request.Query["callname"]}\" in the URL does not match the request \"{call.Name.LocalName}\".");
            }
            var errors = new List<(string Code, string Short, string Long)>();
            IEnumerable<XElement> content;
            switch (name)
            {
                case "GetItem":
                    content = GetItem(call, errors);
                    break;
                case "GetSellerList":
                    content = GetSellerList(call, errors);
                    break;
                case "GetMyeBaySelling":
                    content = GetMyeBaySelling(call);
                    break;
                case "GetOrders":
                    content = GetOrders(call);
                    break;
                case "ReviseInventoryStatus":
                    content = ReviseInventoryStatus(call, errors);
                    break;
                case "GetSessionID":
                    content = GetSessionID();
                    break;
                case "FetchToken":
                    content = FetchToken(call, errors);
                    break;
                default:
                    return Fault($"The API call \"{name}\" is not served.");
            }
            var response = new XElement(E + (name + "Response"),
                new XElement(E + "Timestamp", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                new XElement(E + "Ack", errors.Count == 0 ? "Success" : "Failure"),
                errors.Select(e => new XElement(E + "Errors",
                    new XElement(E + "ShortMessage", e.Short),
                    new XElement(E + "LongMessage", e.Long),
                    new XElement(E + "ErrorCode", e.Code),
                    new XElement(E + "SeverityCode", "Error"),
                    new XElement(E + "ErrorClassification", "RequestError"))),
                new XElement(E + "Version", (string)call.Element(E + "Version")),
                errors.Count == 0 ? content : null);
            return Envelope(response, 200);
        }

        private IEnumerable<XElement> GetSessionID()
        {
            var session = Guid.NewGuid().ToString("N");
            lock (_sessions) _sessions[session] = false;
            return new[] { new XElement(E + "SessionID", session) };
        }

        /// <summary>The sign-in page: signs the seller in to the session and sends the browser on to the accept page.</summary>
        private StandInResponse SignInPage(StandInRequest request)
        {
            var session = request.Query["SessID"] ?? "";
            lock (_sessions)
            {
                if (!_sessions.ContainsKey(session)) return new StandInResponse { Status = 400, Content = Encoding.UTF8.GetBytes("The sign-in session is not valid."), ContentType = "text/plain" };
                _sessions[session] = true;
            }
            var response = new StandInResponse { Status = 302, ContentType = "text/html" };
            response.Headers["Location"] = $"https://{SignInHost}/ws/eBayISAPI.dll?ThirdPartyAuthSucessFailure&isAuthSuccessful=true";
            return response;
        }

        /// <summary>The seller's token, once, for a session that signed in.</summary>
        private IEnumerable<XElement> FetchToken(XElement call, List<(string Code, string Short, string Long)> errors)
        {
            var session = (string)call.Element(E + "SessionID") ?? "";
            lock (_sessions)
            {
                if (!_sessions.TryGetValue(session, out var signedIn) || !signedIn)
                {
                    errors.Add(("21916017", "The end user has not completed Auth & Auth sign in flow.", $"The session {session} has not been signed in to, or its token was fetched."));
                    return null;
                }
                _sessions.Remove(session);
            }
            return new[] { new XElement(E + "eBayAuthToken", Token), new XElement(E + "HardExpirationTime", XmlConvert.ToString(DateTime.UtcNow.AddMonths(18), XmlDateTimeSerializationMode.Utc)) };
        }

        private IEnumerable<XElement> GetItem(XElement call, List<(string Code, string Short, string Long)> errors)
        {
            var item = Item((string)call.Element(E + "ItemID"));
            if (item == null)
            {
                errors.Add(("17", "Item cannot be accessed.", $"The item {(string)call.Element(E + "ItemID")} does not exist."));
                return null;
            }
            return new[] { WriteItem("Item", item, true) };
        }

        private IEnumerable<XElement> GetSellerList(XElement call, List<(string Code, string Short, string Long)> errors)
        {
            var items = Store["items"].AsEnumerable();
            bool byStart = call.Element(E + "StartTimeFrom") != null, byEnd = call.Element(E + "EndTimeFrom") != null;
            if (!byStart && !byEnd)
            {
                errors.Add(("21", "Missing time range.", "A start time or end time range is required."));
                return null;
            }
            if (byStart) items = items.Where(i => Within((DateTime)i["StartTime"], call, "StartTime"));
            if (byEnd) items = items.Where(i => Within((DateTime)i["EndTime"], call, "EndTime"));
            var skus = call.Element(E + "SKUArray")?.Elements(E + "SKU").Select(s => s.Value).ToArray();
            if (skus != null) items = items.Where(i => skus.Contains((string)i["SKU"]));
            var variations = (bool?)call.Element(E + "IncludeVariations") ?? false;
            var page = Page(items.ToList(), call.Element(E + "Pagination"), out var pagination);
            return new[] { pagination, new XElement(E + "ReturnedItemCountActual", page.Count), new XElement(E + "ItemArray", page.Select(i => WriteItem("Item", i, variations))) };
        }

        private IEnumerable<XElement> GetMyeBaySelling(XElement call)
        {
            var list = call.Element(E + "ActiveList");
            if (list == null || !((bool?)list.Element(E + "Include") ?? true))
            {
                return Enumerable.Empty<XElement>();
            }
            var active = Store["items"].Where(i => (DateTime)i["StartTime"] <= DateTime.UtcNow && (DateTime)i["EndTime"] > DateTime.UtcNow).ToList();
            var page = Page(active, list.Element(E + "Pagination"), out var pagination);
            return new[] { new XElement(E + "ActiveList", new XElement(E + "ItemArray", page.Select(i => WriteItem("Item", i, true))), pagination) };
        }

        private IEnumerable<XElement> GetOrders(XElement call)
        {
            var orders = Store["orders"].AsEnumerable();
            var ids = call.Element(E + "OrderIDArray")?.Elements(E + "OrderID").Select(o => o.Value).ToArray();
            if (ids != null)
            {
                orders = orders.Where(o => ids.Contains((string)o["OrderID"]));
            }
            else
            {
                var status = (string)call.Element(E + "OrderStatus") ?? "All";
                orders = orders.Where(o => status == "All" || (string)o["OrderStatus"] == status)
                    .Where(o => Within((DateTime)o["LastModifiedTime"], call, "ModTime"));
            }
            var page = Page(orders.ToList(), call.Element(E + "Pagination"), out var pagination);
            var pages = (int)pagination.Element(E + "TotalNumberOfPages");
            var number = (int?)call.Element(E + "Pagination")?.Element(E + "PageNumber") ?? 1;
            return new[]
            {
                pagination,
                new XElement(E + "HasMoreOrders", number < pages ? "true" : "false"),
                new XElement(E + "OrderArray", page.Select(o => new XElement(E + "Order",
                    new XElement(E + "OrderID", (string)o["OrderID"]),
                    new XElement(E + "OrderStatus", (string)o["OrderStatus"]),
                    new XElement(E + "CheckoutStatus", new XElement(E + "LastModifiedTime", Time(o["LastModifiedTime"]))),
                    new XElement(E + "CreatedTime", Time(o["CreatedTime"])),
                    new XElement(E + "TransactionArray", o["ItemIDs"].Select(id => new XElement(E + "Transaction", new XElement(E + "Item", new XElement(E + "ItemID", (string)id)))))))),
                new XElement(E + "ReturnedOrderCountActual", page.Count)
            };
        }

        /// <summary>Checks every status first; only when all can be carried out are they applied.</summary>
        private IEnumerable<XElement> ReviseInventoryStatus(XElement call, List<(string Code, string Short, string Long)> errors)
        {
            var changes = new List<(JObject Record, XElement Status, JObject Item)>();
            foreach (var status in call.Elements(E + "InventoryStatus"))
            {
                string itemId = (string)status.Element(E + "ItemID"), sku = (string)status.Element(E + "SKU");
                JObject item = null, record = null;
                if (itemId != null)
                {
                    item = Item(itemId);
                }
                else if (sku != null)
                {
                    item = Store["items"].FirstOrDefault(i => (string)i["SKU"] == sku || i["Variations"].Any(v => (string)v["SKU"] == sku));
                }
                if (item != null)
                {
                    var variations = item["Variations"].Cast<JObject>().ToList();
                    record = variations.Count == 0 ? (sku == null || (string)item["SKU"] == sku ? item : null)
                        : variations.FirstOrDefault(v => (string)v["SKU"] == sku);
                }
                var quantity = (int?)status.Element(E + "Quantity");
                if (record == null)
                {
                    errors.Add(("21916585", "Item not found.", sku == null ? $"The item {itemId} does not exist." : $"No listing{(itemId != null ? " " + itemId : "")} has the SKU '{sku}'."));
                }
                else if (quantity < 0)
                {
                    errors.Add(("515", "Invalid quantity.", $"The quantity {quantity} of '{sku ?? itemId}' is below zero."));
                }
                else
                {
                    changes.Add((record, status, item));
                }
            }
            if (errors.Count > 0)
            {
                return null;
            }
            foreach (var change in changes)
            {
                var quantity = (int?)change.Status.Element(E + "Quantity");
                var price = change.Status.Element(E + "StartPrice");
                if (quantity != null) change.Record["Quantity"] = quantity;
                if (price != null) change.Item["StartPrice"] = double.Parse(price.Value, CultureInfo.InvariantCulture);
            }
            return changes.Select(c => new XElement(E + "InventoryStatus",
                new XElement(E + "SKU", (string)c.Record["SKU"]),
                new XElement(E + "ItemID", (string)c.Item["ItemID"]),
                new XElement(E + "StartPrice", new XAttribute("currencyID", "GBP"), ((double)c.Item["StartPrice"]).ToString(CultureInfo.InvariantCulture)),
                new XElement(E + "Quantity", (int)c.Record["Quantity"]))).ToList();
        }

        private XElement WriteItem(string element, JObject item, bool variations)
        {
            var variationList = item["Variations"].Cast<JObject>().ToList();
            return new XElement(E + element,
                new XElement(E + "ItemID", (string)item["ItemID"]),
                new XElement(E + "ListingDetails", new XElement(E + "StartTime", Time(item["StartTime"])), new XElement(E + "EndTime", Time(item["EndTime"]))),
                new XElement(E + "Quantity", variationList.Count == 0 ? (int)item["Quantity"] : variationList.Sum(v => (int)v["Quantity"])),
                new XElement(E + "SKU", (string)item["SKU"]),
                new XElement(E + "StartPrice", new XAttribute("currencyID", "GBP"), ((double)item["StartPrice"]).ToString(CultureInfo.InvariantCulture)),
                variations && variationList.Count > 0
                    ? new XElement(E + "Variations", variationList.Select(v => new XElement(E + "Variation", new XElement(E + "SKU", (string)v["SKU"]), new XElement(E + "Quantity", (int)v["Quantity"]))))
                    : null);
        }

        /// <summary>The page asked for (EntriesPerPage, PageNumber from 1), and its PaginationResult.</summary>
        private static List<JObject> Page(List<JObject> records, XElement pagination, out XElement result)
        {
            var size = (int?)pagination?.Element(E + "EntriesPerPage") ?? 25;
            var number = (int?)pagination?.Element(E + "PageNumber") ?? 1;
            var pages = (records.Count + size - 1) / size;
            result = new XElement(E + "PaginationResult", new XElement(E + "TotalNumberOfPages", pages), new XElement(E + "TotalNumberOfEntries", records.Count));
            return records.Skip((number - 1) * size).Take(size).ToList();
        }

        /// <summary>Whether the time is in the request's From/To window of that name (each end optional).</summary>
        private static bool Within(DateTime time, XElement call, string name)
        {
            var from = call.Element(E + (name + "From"));
            var to = call.Element(E + (name + "To"));
            return (from == null || time >= XmlConvert.ToDateTime(from.Value, XmlDateTimeSerializationMode.Utc))
                && (to == null || time <= XmlConvert.ToDateTime(to.Value, XmlDateTimeSerializationMode.Utc));
        }

        private static string Time(JToken time) => XmlConvert.ToString((DateTime)time, XmlDateTimeSerializationMode.Utc);

        private static StandInResponse Fault(string message)
        {
            return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Client"), new XElement("faultstring", message)), 500);
        }

        private static StandInResponse Envelope(XElement body, int status)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };
        }
    }
}
