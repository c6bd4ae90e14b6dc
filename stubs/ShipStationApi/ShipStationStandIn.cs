// Stands in for the ShipStation API of one account at https://ssapi.shipstation.com, for the calls
// the ShipStation connector makes: stores, account tags, carriers and their services, orders (list
// with status, store, number and date filters, read by id, create or update by order key, mark as
// shipped), shipments and fulfillments (lists with store, order and created-date filters), each list
// a page at a time. It keeps what it is sent; marking an order as shipped records a fulfillment, and
// Ship() records a shipment as buying a label in ShipStation's screens does. Times are US Pacific,
// written without a zone, as ShipStation writes them. It refuses a wrong API key or secret (401),
// refuses orders for a store it does not have and a shipment for an unknown order or carrier, and
// counts requests against its rate limit in the X-Rate-Limit headers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ShipStationApi
{
    public class ShipStationStandIn : StandInServer
    {
        public const string Host = "ssapi.shipstation.com";
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fffffff";

        private static readonly TimeZoneInfo Pacific = TimeZoneInfo.FindSystemTimeZoneById("America/Los_Angeles");
        private static readonly string[] Statuses = { "awaiting_payment", "awaiting_shipment", "shipped", "on_hold", "cancelled" };

        private readonly object _limitLock = new object();
        private DateTime _windowStart = DateTime.UtcNow;
        private int _calls;

        public string ApiKey { get; }
        public string ApiSecret { get; }

        /// <summary>Requests allowed in each minute.</summary>
        public int RateLimit { get; } = 40;

        public ShipStationStandIn(string apiKey, string apiSecret)
        {
            ApiKey = apiKey;
            ApiSecret = apiSecret;

            Route("GET", "/stores", r => Stores(r));
            Route("GET", "/accounts/listtags", r => StandInResponse.Json(new JArray(Store["tags"])));
            Route("GET", "/carriers", r => StandInResponse.Json(new JArray(Store["carriers"])));
            Route("GET", "/carriers/listservices", r => Services(r.Query["carrierCode"]));
            Route("GET", "/orders", r => Orders(r));
            Route("GET", "/orders/{id}", r => One("orders", "orderId", r.Values["id"], "Order"));
            Route("POST", "/orders/createorders", r => CreateOrders((JArray)r.Json()));
            Route("POST", "/orders/markasshipped", r => MarkAsShipped((JObject)r.Json()));
            Route("GET", "/shipments", r => Shipments(r));
            Route("GET", "/fulfillments", r => Fulfillments(r));
            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account, forgets the requests and starts a new rate-limit window.</summary>
        public void Reset()
        {
            foreach (var list in new[] { "stores", "tags", "carriers", "services", "orders", "shipments", "fulfillments" })
            {
                Store[list].Clear();
            }
            lock (Requests) Requests.Clear();
            lock (_limitLock)
            {
                _windowStart = DateTime.UtcNow;
                _calls = 0;
            }
        }

        /// <summary>The time now in ShipStation's zone, as it writes it.</summary>
        public static string Now() => TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, Pacific).ToString(DateFormat, CultureInfo.InvariantCulture);

        public JObject AddStore(string name, bool active = true)
        {
            var store = new JObject { ["storeId"] = Store.NextId(), ["storeName"] = name, ["marketplaceId"] = 0, ["marketplaceName"] = "ShipStation", ["active"] = active, ["createDate"] = Now(), ["modifyDate"] = Now() };
            Store["stores"].Add(store);
            return store;
        }

        public JObject AddTag(string name, string color)
        {
            var tag = new JObject { ["tagId"] = Store.NextId(), ["name"] = name, ["color"] = color };
            Store["tags"].Add(tag);
            return tag;
        }

        /// <summary>A carrier of the account with its services, each given as code:name.</summary>
        public JObject AddCarrier(string code, string name, params string[] services)
        {
            var carrier = new JObject { ["name"] = name, ["code"] = code, ["primary"] = Store["carriers"].Count == 0 };
            Store["carriers"].Add(carrier);
            foreach (var service in services.Select(s => s.Split(':')))
            {
                Store["services"].Add(new JObject { ["carrierCode"] = code, ["code"] = service[0], ["name"] = service[1], ["domestic"] = true, ["international"] = false });
            }
            return carrier;
        }

        /// <summary>Creates an order as the createorders call does; returns the result for it.</summary>
        public JObject AddOrder(object order) => CreateOrder(JObject.FromObject(order));

        public JObject Order(long orderId) => Find("orders", "orderId", orderId);

        /// <summary>Ships an order with a label of the carrier, as ShipStation's screens do: a shipment of all its items.</summary>
        public JObject Ship(long orderId, string carrierCode, string trackingNumber)
        {
            var order = Order(orderId);
            if (order == null || !Store["carriers"].Any(c => (string)c["code"] == carrierCode))
            {
                throw new ArgumentException("No such order or carrier.");
            }
            var shipment = new JObject
            {
                ["shipmentId"] = Store.NextId(), ["orderId"] = orderId, ["orderKey"] = order["orderKey"], ["orderNumber"] = order["orderNumber"],
                ["createDate"] = Now(), ["shipDate"] = Now().Substring(0, 10), ["carrierCode"] = carrierCode, ["trackingNumber"] = trackingNumber,
                ["voided"] = false, ["shipTo"] = order["shipTo"]?.DeepClone(), ["advancedOptions"] = order["advancedOptions"].DeepClone(),
                ["shipmentItems"] = order["items"]?.DeepClone() ?? new JArray()
            };
            Store["shipments"].Add(shipment);
            SetShipped(order);
            return shipment;
        }

        #endregion

        #region Authentication and rate limit

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(ApiKey + ":" + ApiSecret));
            if (request.Headers["Authorization"] == expected)
            {
                return null;
            }
            return new StandInResponse { Status = 401, Content = Encoding.UTF8.GetBytes("401 Unauthorized"), ContentType = "text/plain" };
        }

        protected override void Answering(StandInRequest request, StandInResponse response)
        {
            lock (_limitLock)
            {
                if (DateTime.UtcNow - _windowStart >= TimeSpan.FromMinutes(1))
                {
                    _windowStart = DateTime.UtcNow;
                    _calls = 0;
                }
                _calls++;
                if (_calls > RateLimit)
                {
                    response.Status = 429;
                    response.Body = null;
                    response.Content = Encoding.UTF8.GetBytes("Too Many Requests");
                    response.ContentType = "text/plain";
                }
                response.Headers["X-Rate-Limit-Limit"] = RateLimit.ToString();
                response.Headers["X-Rate-Limit-Remaining"] = Math.Max(0, RateLimit - _calls).ToString();
                response.Headers["X-Rate-Limit-Reset"] = Math.Max(1, (int)Math.Ceiling((_windowStart.AddMinutes(1) - DateTime.UtcNow).TotalSeconds)).ToString();
            }
        }

        #endregion

        #region Reads

        private StandInResponse Stores(StandInRequest request)
        {
            var stores = Store["stores"].AsEnumerable();
            if (!string.Equals(request.Query["showInactive"], "true", StringComparison.OrdinalIgnoreCase))
            {
                stores = stores.Where(s => (bool)s["active"]);
            }
            return StandInResponse.Json(new JArray(stores));
        }

        private StandInResponse Services(string carrierCode)
        {
            if (!Store["carriers"].Any(c => (string)c["code"] == carrierCode))
            {
                return Error(400, "The request is invalid.", "carrierCode", $"'{carrierCode}' is not a carrier of this account.");
            }
            return StandInResponse.Json(new JArray(Store["services"].Where(s => (string)s["carrierCode"] == carrierCode)));
        }

        private StandInResponse One(string list, string idName, string id, string type)
        {
            var record = long.TryParse(id, out var value) ? Find(list, idName, value) : null;
            return record == null ? Error(404, $"{type} {id} not found.") : StandInResponse.Json(record);
        }

        private StandInResponse Orders(StandInRequest request)
        {
            var orders = Store["orders"].AsEnumerable();
            var query = request.Query;
            if (query["orderStatus"] != null)
            {
                if (!Statuses.Contains(query["orderStatus"]))
                {
                    return Error(400, "The request is invalid.", "orderStatus", $"'{query["orderStatus"]}' is not an order status.");
                }
                orders = orders.Where(o => (string)o["orderStatus"] == query["orderStatus"]);
            }
            orders = ByStore(orders, query["storeId"]);
            if (query["orderNumber"] != null)
            {
                orders = orders.Where(o => (string)o["orderNumber"] == query["orderNumber"]);
            }
            foreach (var field in new[] { "createDate", "modifyDate", "orderDate", "paymentDate" })
            {
                orders = Since(orders, field, query[field + "Start"]);
                orders = Until(orders, field, query[field + "End"]);
            }
            return Page("orders", orders, request);
        }

        private StandInResponse Shipments(StandInRequest request)
        {
            var includeItems = string.Equals(request.Query["includeShipmentItems"], "true", StringComparison.OrdinalIgnoreCase);
            var shipments = Since(ByOrder(ByStore(Store["shipments"], request.Query["storeId"]), request), "createDate", request.Query["createDateStart"]);
            return Page("shipments", shipments.Select(s =>
            {
                var shipment = (JObject)s.DeepClone();
                if (!includeItems) shipment["shipmentItems"] = null;
                return shipment;
            }), request);
        }

        private StandInResponse Fulfillments(StandInRequest request)
        {
            return Page("fulfillments", Since(ByOrder(Store["fulfillments"], request), "createDate", request.Query["createDateStart"]), request);
        }

        private static IEnumerable<JObject> ByStore(IEnumerable<JObject> records, string storeId)
        {
            return storeId == null ? records : records.Where(r => (string)r["advancedOptions"]?["storeId"] == storeId);
        }

        private static IEnumerable<JObject> ByOrder(IEnumerable<JObject> records, StandInRequest request)
        {
            if (request.Query["orderId"] != null)
            {
                records = records.Where(r => (string)r["orderId"] == request.Query["orderId"]);
            }
            if (request.Query["orderNumber"] != null)
            {
                records = records.Where(r => (string)r["orderNumber"] == request.Query["orderNumber"]);
            }
            return records;
        }

        private static IEnumerable<JObject> Since(IEnumerable<JObject> records, string field, string start)
        {
            if (start == null) return records;
            var from = ParseDate(start);
            return records.Where(r => r[field] != null && r[field].Type != JTokenType.Null && ParseDate((string)r[field]) >= from);
        }

        private static IEnumerable<JObject> Until(IEnumerable<JObject> records, string field, string end)
        {
            if (end == null) return records;
            var to = ParseDate(end);
            return records.Where(r => r[field] != null && r[field].Type != JTokenType.Null && ParseDate((string)r[field]) <= to);
        }

        /// <summary>A date of a filter (yyyy-MM-dd HH:mm:ss) or a record, taken as Pacific time.</summary>
        private static DateTime ParseDate(string value)
        {
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                throw new FormatException($"'{value}' is not a date.");
            }
            return date;
        }

        /// <summary>The page asked for of the records, with the total and the number of pages.</summary>
        private static StandInResponse Page(string name, IEnumerable<JObject> records, StandInRequest request)
        {
            var all = records.ToList();
            var page = int.Parse(request.Query["page"] ?? "1");
            var pageSize = int.Parse(request.Query["pageSize"] ?? "100");
            if (page < 1 || pageSize < 1 || pageSize > 500)
            {
                return Error(400, "The request is invalid.", "pageSize", "page must be 1 or more and pageSize 1 to 500.");
            }
            return StandInResponse.Json(new JObject
            {
                [name] = new JArray(all.Skip((page - 1) * pageSize).Take(pageSize)),
                ["total"] = all.Count,
                ["page"] = page,
                ["pages"] = (all.Count + pageSize - 1) / pageSize
            });
        }

        #endregion

        #region Writes

        private StandInResponse CreateOrders(JArray orders)
        {
            var results = new JArray(orders.Cast<JObject>().Select(CreateOrder));
            return StandInResponse.Json(new JObject { ["hasErrors"] = results.Any(r => !(bool)r["success"]), ["results"] = results });
        }

        /// <summary>Creates the order, or updates the one with its order key; the result tells which failed and why.</summary>
        private JObject CreateOrder(JObject order)
        {
            var result = new JObject { ["orderId"] = null, ["orderNumber"] = order["orderNumber"], ["orderKey"] = order["orderKey"], ["success"] = false, ["errorMessage"] = null };
            var missing = new[] { "orderNumber", "orderDate", "orderStatus", "billTo", "shipTo" }.FirstOrDefault(f => order[f] == null || order[f].Type == JTokenType.Null || (string)order[f]?.ToString() == "");
            var storeId = order["advancedOptions"]?["storeId"];
            var unknownTag = order["tagIds"]?.Select(t => (long)t).FirstOrDefault(t => !Store["tags"].Any(g => (long)g["tagId"] == t));
            if (missing != null)
            {
                result["errorMessage"] = $"The {missing} field is required.";
            }
            else if (!Statuses.Contains((string)order["orderStatus"]))
            {
                result["errorMessage"] = $"'{order["orderStatus"]}' is not a valid order status.";
            }
            else if (storeId != null && storeId.Type != JTokenType.Null && !Store["stores"].Any(s => (long)s["storeId"] == (long)storeId))
            {
                result["errorMessage"] = $"Store {storeId} was not found.";
            }
            else if (unknownTag > 0)
            {
                result["errorMessage"] = $"Tag {unknownTag} was not found.";
            }
            else
            {
                var key = (string)order["orderKey"];
                var existing = key == null ? null : Store["orders"].FirstOrDefault(o => (string)o["orderKey"] == key);
                if (existing == null)
                {
                    existing = new JObject { ["orderId"] = Store.NextId(), ["orderKey"] = key ?? Guid.NewGuid().ToString("N"), ["createDate"] = Now() };
                    existing["advancedOptions"] = new JObject { ["storeId"] = Store["stores"].Select(s => s["storeId"]).FirstOrDefault() };
                    Store["orders"].Add(existing);
                }
                foreach (var property in order.Properties().Where(p => p.Name != "orderId" && p.Name != "orderKey" && p.Name != "createDate" && p.Name != "modifyDate"))
                {
                    if (property.Name == "advancedOptions")
                    {
                        ((JObject)existing["advancedOptions"]).Merge(property.Value, new JsonMergeSettings { MergeNullValueHandling = MergeNullValueHandling.Ignore });
                    }
                    else
                    {
                        existing[property.Name] = property.Value.DeepClone();
                    }
                }
                existing["modifyDate"] = Now();
                result["orderId"] = existing["orderId"];
                result["orderKey"] = existing["orderKey"];
                result["success"] = true;
            }
            return result;
        }

        private StandInResponse MarkAsShipped(JObject request)
        {
            var order = request["orderId"] == null ? null : Find("orders", "orderId", (long)request["orderId"]);
            if (order == null)
            {
                return Error(400, "The request is invalid.", "orderId", $"Order {request["orderId"]} was not found.");
            }
            var carrierCode = (string)request["carrierCode"];
            if (!Store["carriers"].Any(c => (string)c["code"] == carrierCode))
            {
                return Error(400, "The request is invalid.", "carrierCode", $"'{carrierCode}' is not a carrier of this account.");
            }
            if ((string)order["orderStatus"] == "shipped" || (string)order["orderStatus"] == "cancelled")
            {
                return Error(400, $"Order {order["orderNumber"]} is {order["orderStatus"]} and cannot be marked as shipped.");
            }
            Store["fulfillments"].Add(new JObject
            {
                ["fulfillmentId"] = Store.NextId(), ["orderId"] = order["orderId"], ["orderNumber"] = order["orderNumber"], ["createDate"] = Now(),
                ["shipDate"] = request["shipDate"] ?? Now().Substring(0, 10), ["carrierCode"] = carrierCode, ["trackingNumber"] = request["trackingNumber"],
                ["fulfillmentProviderCode"] = null, ["voided"] = false, ["advancedOptions"] = order["advancedOptions"].DeepClone()
            });
            SetShipped(order);
            return StandInResponse.Json(new JObject { ["orderId"] = order["orderId"], ["orderNumber"] = order["orderNumber"] });
        }

        private static void SetShipped(JObject order)
        {
            order["orderStatus"] = "shipped";
            order["shipDate"] = Now().Substring(0, 10);
            order["modifyDate"] = Now();
        }

        #endregion

        private JObject Find(string list, string idName, long id) => Store[list].FirstOrDefault(r => (long?)r[idName] == id);

        /// <summary>An error as ShipStation answers it: a message with the fields at fault.</summary>
        private static StandInResponse Error(int status, string message, string field = null, string fieldMessage = null)
        {
            var body = new JObject { ["Message"] = message };
            if (field != null)
            {
                body["ModelState"] = new JObject { [field] = new JArray(fieldMessage) };
            }
            return StandInResponse.Json(body, status);
        }
    }
}
