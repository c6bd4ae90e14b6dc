// Stands in for the Mintsoft warehouse API of one account at https://api.mintsoft.co.uk, for the
// calls the Mintsoft connector makes: sign-in for an API key (its user's name and password only),
// clients, warehouses and product suppliers; orders and ASNs created (PUT) and updated (POST by id),
// each checked as the platform does (known client, warehouse and supplier, unique order number,
// lines with a SKU and a quantity) and refused with a message; and the order, ASN and invoice lists
// with their filters and paging. It keeps what it is sent and answers reads from it; a missing,
// unknown or expired API key gets 401.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace MintsoftApi
{
    public class MintsoftStandIn : StandInServer
    {
        public const string Host = "api.mintsoft.co.uk";

        private readonly Dictionary<string, DateTime> _keys = new Dictionary<string, DateTime>();

        public string Username { get; }
        public string Password { get; }

        public MintsoftStandIn(string username, string password)
        {
            Username = username;
            Password = password;

            Route("POST", "/api/Auth", SignIn);
            Route("GET", "/api/Client", r => StandInResponse.Json(new JArray(Store["clients"])));
            Route("GET", "/api/Warehouse", r => StandInResponse.Json(new JArray(Store["warehouses"])));
            Route("GET", "/api/Product/Suppliers", r => Page(Store["suppliers"], r));
            Route("PUT", "/api/Order", r => StandInResponse.Json(new JArray(SaveOrder(r.Json() as JObject, null))));
            Route("POST", "/api/Order/{id}", r => StandInResponse.Json(SaveOrder(r.Json() as JObject, long.Parse(r.Values["id"]))));
            Route("GET", "/api/Order/List", ListOrders);
            Route("PUT", "/api/ASN", r => StandInResponse.Json(SaveAsn(r.Json() as JObject, null)));
            Route("POST", "/api/ASN/{id}", r => StandInResponse.Json(SaveAsn(r.Json() as JObject, long.Parse(r.Values["id"]))));
            Route("GET", "/api/ASN/List", ListAsns);
            Route("GET", "/api/Accounting/Invoice/List", r => Page(Store["invoices"].Where(i => Since(i["Date"], r.Query["SinceDate"])), r));
            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account and forgets the requests and keys.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (_keys) _keys.Clear();
            lock (Requests) Requests.Clear();
        }

        public JObject AddClient(string code, string name, string shortName) => Keep("clients", new JObject { ["Code"] = code, ["Name"] = name, ["ShortName"] = shortName });

        public JObject AddWarehouse(string code, string name) => Keep("warehouses", new JObject { ["Code"] = code, ["Name"] = name, ["Active"] = true });

        public JObject AddSupplier(string code, string name) => Keep("suppliers", new JObject { ["Code"] = code, ["Name"] = name });

        /// <summary>An order as the warehouse took it in by another channel, last updated at the time given.</summary>
        public JObject AddOrder(JObject order, DateTime lastUpdated)
        {
            var saved = SaveOrder(order, null);
            if (!(bool)saved["Success"]) throw new ArgumentException((string)saved["Message"]);
            var kept = Find("orders", (long)saved["OrderId"]);
            kept["LastUpdated"] = Time(lastUpdated);
            return kept;
        }

        public JObject AddAsn(JObject asn)
        {
            var saved = SaveAsn(asn, null);
            if (!(bool)saved["Success"]) throw new ArgumentException((string)saved["Message"]);
            return Find("asns", (long)saved["ID"]);
        }

        /// <summary>An invoice the warehouse raised for a client on the date given.</summary>
        public JObject AddInvoice(long clientId, string name, DateTime date, double pickingCost, double postageCost) =>
            Keep("invoices", new JObject { ["ClientId"] = clientId, ["Name"] = name, ["Date"] = Time(date), ["PickingCost"] = pickingCost, ["PostageCost"] = postageCost });

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/api/Auth") return null;
            var key = request.Query["APIKey"] ?? request.Query["api_key"];
            lock (_keys)
            {
                if (string.IsNullOrEmpty(key) || !_keys.TryGetValue(key, out var expiry) || expiry <= DateTime.Now)
                {
                    return StandInResponse.Json(new JObject { ["Message"] = "Authorization has been denied for this request." }, 401);
                }
            }
            return null;
        }

        private StandInResponse SignIn(StandInRequest request)
        {
            var body = request.Json() as JObject;
            if ((string)body?["Username"] != Username || (string)body?["Password"] != Password)
            {
                return StandInResponse.Json(new JObject { ["Message"] = "Invalid username or password" }, 401);
            }
            var key = Guid.NewGuid().ToString("N");
            lock (_keys) _keys[key] = DateTime.Now.AddHours(24);
            return StandInResponse.Json(key);
        }

        #region Orders and ASNs

        /// <summary>Creates (no id) or updates an order; answers as the platform does, refusing with a message.</summary>
        private JObject SaveOrder(JObject order, long? id)
        {
            var existing = id.HasValue ? Find("orders", id.Value) : null;
            string refused = order == null ? "The request body must be an order"
                : id.HasValue && existing == null ? $"Order {id} does not exist"
                : CheckClientAndWarehouse(order)
                ?? (string.IsNullOrEmpty((string)order["OrderNumber"]) ? "OrderNumber is required" : null)
                ?? (Store["orders"].Any(o => o != existing && (string)o["OrderNumber"] == (string)order["OrderNumber"] && (long?)o["ClientId"] == (long?)order["ClientId"])
                    ? $"An order with OrderNumber '{order["OrderNumber"]}' already exists for this client" : null)
                ?? CheckItems(order["OrderItems"] as JArray, "order");
            if (refused != null)
            {
                return new JObject { ["Success"] = false, ["Message"] = refused };
            }
            var kept = existing ?? Keep("orders", new JObject { ["OrderStatusId"] = 1, ["OrderDate"] = Time(DateTime.Now) });
            foreach (var property in order.Properties().Where(p => p.Name != "ID"))
            {
                kept[property.Name] = property.Value.DeepClone();
            }
            kept["LastUpdated"] = Time(DateTime.Now);
            foreach (JObject item in (JArray)kept["OrderItems"] ?? new JArray())
            {
                item["ID"] = (long?)item["ID"] ?? Store.NextId();
                item["OrderId"] = kept["ID"];
            }
            return new JObject
            {
                ["Success"] = true, ["OrderId"] = kept["ID"], ["OrderNumber"] = kept["OrderNumber"], ["OrderStatusId"] = kept["OrderStatusId"], ["OrderStatus"] = "NEW",
                ["OrderItems"] = new JArray(((JArray)kept["OrderItems"] ?? new JArray()).Select(i => new JObject { ["ID"] = i["ID"], ["SKU"] = i["SKU"] }))
            };
        }

        private JObject SaveAsn(JObject asn, long? id)
        {
            var existing = id.HasValue ? Find("asns", id.Value) : null;
            var supplier = (long?)asn?["ProductSupplierId"];
            string refused = asn == null ? "The request body must be an ASN"
                : id.HasValue && existing == null ? $"ASN {id} does not exist"
                : CheckClientAndWarehouse(asn)
                ?? (supplier.HasValue && Find("suppliers", supplier.Value) == null ? $"ProductSupplierId {supplier} does not exist" : null)
                ?? CheckItems(asn["Items"] as JArray, "ASN");
            if (refused != null)
            {
                return new JObject { ["Success"] = false, ["Message"] = refused };
            }
            var kept = existing ?? Keep("asns", new JObject { ["ASNStatusId"] = 1 });
            foreach (var property in asn.Properties().Where(p => p.Name != "ID"))
            {
                kept[property.Name] = property.Value.DeepClone();
            }
            kept["LastUpdated"] = Time(DateTime.Now);
            foreach (JObject item in (JArray)kept["Items"])
            {
                item["ID"] = (long?)item["ID"] ?? Store.NextId();
                item["ASNId"] = kept["ID"];
            }
            return new JObject { ["Success"] = true, ["ID"] = kept["ID"], ["Message"] = "ASN saved" };
        }

        private string CheckClientAndWarehouse(JObject record)
        {
            var client = (long?)record["ClientId"];
            if (!client.HasValue || Find("clients", client.Value) == null) return $"ClientId {client} does not exist";
            var warehouse = (long?)record["WarehouseId"];
            if (warehouse.HasValue && Find("warehouses", warehouse.Value) == null) return $"WarehouseId {warehouse} does not exist";
            return null;
        }

        private string CheckItems(JArray items, string record)
        {
            if (items == null || items.Count == 0) return $"An {record} must have at least one item";
            foreach (var item in items)
            {
                if (string.IsNullOrEmpty((string)item["SKU"])) return "Each item must have a SKU";
                if (((int?)item["Quantity"] ?? 0) <= 0) return $"The quantity of item '{item["SKU"]}' must be greater than 0";
                var warehouse = (long?)item["WarehouseId"];
                if (warehouse.HasValue && Find("warehouses", warehouse.Value) == null) return $"WarehouseId {warehouse} of item '{item["SKU"]}' does not exist";
            }
            return null;
        }

        #endregion

        #region Lists

        private StandInResponse ListOrders(StandInRequest request)
        {
            var q = request.Query;
            var orders = Store["orders"].Where(o => Since(o["OrderDate"], q["SinceDate"]) && Since(o["LastUpdated"], q["SinceLastUpdated"])
                && Is(o["ChannelId"], q["ChannelId"]) && Is(o["ClientId"], q["ClientId"]) && Is(o["CourierServiceId"], q["CourierServiceId"])
                && Is(o["OrderStatusId"], q["OrderStatusId"]) && Is(o["WarehouseId"], q["WarehouseId"]));
            return Page(orders.Select(o => Without(o, q["IncludeOrderItems"] == "true" ? null : "OrderItems", q["IncludeTags"] == "true" ? null : "Tags")), request);
        }

        private StandInResponse ListAsns(StandInRequest request)
        {
            var q = request.Query;
            var asns = Store["asns"].Where(a => Is(a["ASNStatusId"], q["ASNStatusId"]) && Is(a["ClientId"], q["ClientId"]) && Is(a["WarehouseId"], q["WarehouseId"]));
            return Page(asns.Select(a => Without(a, q["IncludeASNItems"] == "true" ? null : "Items")), request);
        }

        /// <summary>One page of the records, Limit (at most 100) a page, PageNo counted from 1.</summary>
        private static StandInResponse Page(IEnumerable<JObject> records, StandInRequest request)
        {
            var limit = Math.Min(int.TryParse(request.Query["Limit"], out var l) && l > 0 ? l : 100, 100);
            var page = int.TryParse(request.Query["PageNo"], out var p) && p > 0 ? p : 1;
            return StandInResponse.Json(new JArray(records.Skip((page - 1) * limit).Take(limit)));
        }

        private static bool Since(JToken date, string since) => string.IsNullOrEmpty(since) || Parse((string)date) >= Parse(since);

        private static bool Is(JToken value, string wanted) => string.IsNullOrEmpty(wanted) || (string)value == wanted;

        private static JObject Without(JObject record, params string[] names)
        {
            var copy = (JObject)record.DeepClone();
            foreach (var name in names.Where(n => n != null)) copy.Remove(name);
            return copy;
        }

        #endregion

        private JObject Keep(string list, JObject record)
        {
            record["ID"] = Store.NextId();
            Store[list].Add(record);
            return record;
        }

        private JObject Find(string list, long id) => Store[list].FirstOrDefault(r => (long?)r["ID"] == id);

        /// <summary>Times as the platform writes them: the warehouse's local time, to the second.</summary>
        private static string Time(DateTime time) => time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        private static DateTime Parse(string time) => DateTime.Parse(time, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
    }
}
