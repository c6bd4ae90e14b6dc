// Stands in for the BigCommerce API of one store, https://api.bigcommerce.com/stores/{hash}/, for the
// calls the BigCommerce V3 connector makes: the v3 catalog (categories and products with filters,
// products created and updated, their variants listed and updated), answered in the v3 form ("data"
// and "meta" with its pagination), and the v2 customers, orders, order statuses and shipments with
// the linked resources of customers and orders (addresses, products, shipping addresses, coupons),
// answered in the v2 form (bare arrays, 204 for an empty page). It keeps what it is sent and
// answers reads from it. A request without the store's access token in X-Auth-Token is refused
// (401); a path of another store is not found (a plain-text 404); records it cannot take are
// answered with BigCommerce's error forms (v3: status, title, type and errors by field; v2: a list
// of status and message).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace BigCommerceV3Api
{
    public class BigCommerceV3StandIn : StandInServer
    {
        public const string Host = "api.bigcommerce.com";
        private const string V2 = "/stores/{hash}/v2/";
        private const string V3 = "/stores/{hash}/v3/catalog/";
        private static readonly string[] Tracking = { "none", "product", "variant" };

        public string StoreHash { get; }
        public string AccessToken { get; }

        public BigCommerceV3StandIn(string storeHash, string accessToken)
        {
            StoreHash = storeHash;
            AccessToken = accessToken;
            Reset();

            Route("GET", V3 + "categories", r => V3List(r, Store["categories"].Where(c => CategoryFilter(c, r))));

            Route("GET", V3 + "products", r => V3List(r, Store["products"].Where(p => ProductFilter(p, r))));
            Route("POST", V3 + "products", r => SaveProduct(null, (JObject)r.Json()));
            Route("PUT", V3 + "products/{id}", r => Find("products", r.Values["id"]) == null ? V3Error(404, "The requested product was not found.") : SaveProduct(Find("products", r.Values["id"]), (JObject)r.Json()));
            Route("GET", V3 + "products/{id}/variants", r => Find("products", r.Values["id"]) == null ? V3Error(404, "The requested product was not found.") : V3List(r, Store["variants"].Where(v => Is(v["product_id"], r.Values["id"]))));
            Route("PUT", V3 + "products/{id}/variants/{variant}", r => UpdateVariant(r.Values["id"], r.Values["variant"], (JObject)r.Json()));

            Route("GET", V2 + "order_statuses", r => V2List(r, Store["order_statuses"], false));
            Route("GET", V2 + "customers", r => V2List(r, Store["customers"].Where(c => DateFilter(c, r)).Select(c => Linked(c, r, "customers", "addresses"))));
            Route("GET", V2 + "customers/{id}/addresses", r => Find("customers", r.Values["id"]) == null ? V2Error(404, "The requested resource was not found.") : V2List(r, Children("customer_addresses", "customer_id", r)));
            Route("GET", V2 + "orders", r => V2List(r, Store["orders"].Where(o => OrderFilter(o, r)).Select(o => Linked(o, r, "orders", "products", "shipping_addresses", "coupons"))));
            Route("PUT", V2 + "orders/{id}", r => UpdateOrder(r, (JObject)r.Json()));
            Route("GET", V2 + "orders/{id}/products", r => OrderChildren("order_products", r));
            Route("GET", V2 + "orders/{id}/shipping_addresses", r => OrderChildren("order_shipping_addresses", r));
            Route("GET", V2 + "orders/{id}/coupons", r => OrderChildren("order_coupons", r));
            Route("POST", V2 + "orders/{id}/shipments", r => CreateShipment(r.Values["id"], (JObject)r.Json()));

            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the store, leaving the order statuses every store has, and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            var statuses = new[] { "Incomplete", "Pending", "Shipped", "Partially Shipped", "Refunded", "Cancelled", "Declined", "Awaiting Payment", "Awaiting Pickup", "Awaiting Shipment", "Completed", "Awaiting Fulfillment" };
            for (var i = 0; i < statuses.Length; i++)
            {
                Store["order_statuses"].Add(new JObject { ["id"] = i, ["name"] = statuses[i], ["system_label"] = statuses[i], ["custom_label"] = statuses[i], ["system_description"] = statuses[i], ["sort_order"] = i });
            }
        }

        /// <summary>Adds a product as the store's control panel does, with its variants (or a base variant).</summary>
        public JObject AddProduct(JObject product) => (JObject)SaveProduct(null, product).Body["data"];

        /// <summary>Adds a customer with its addresses; dates may be given as DateTimes.</summary>
        public JObject AddCustomer(JObject customer, params JObject[] addresses)
        {
            V2Dates(customer);
            Add("customers", customer);
            foreach (var address in addresses)
            {
                address["customer_id"] = customer["id"];
                Add("customer_addresses", address);
            }
            return customer;
        }

        /// <summary>
        /// Places an order as the storefront's checkout does: its lines (each "products" entry),
        /// shipping addresses and coupons are kept as its linked resources, and its status named
        /// from its status_id (Awaiting Fulfillment unless given).
        /// </summary>
        public JObject AddOrder(JObject order)
        {
            var lines = (JArray)order["products"] ?? new JArray();
            var addresses = (JArray)order["shipping_addresses"] ?? new JArray();
            var coupons = (JArray)order["coupons"] ?? new JArray();
            order.Remove("products");
            order.Remove("shipping_addresses");
            order.Remove("coupons");
            order["status_id"] = order["status_id"] ?? 11;
            order["status"] = Status((int)order["status_id"])["name"];
            order["items_total"] = lines.Sum(l => (int)l["quantity"]);
            order["items_shipped"] = 0;
            V2Dates(order);
            Add("orders", order);
            foreach (var list in new[] { Tuple.Create("order_shipping_addresses", addresses), Tuple.Create("order_products", lines), Tuple.Create("order_coupons", coupons) })
            {
                foreach (JObject child in list.Item2)
                {
                    child["order_id"] = order["id"];
                    if (list.Item1 == "order_products")
                    {
                        child["quantity_shipped"] = 0;
                        child["order_address_id"] = child["order_address_id"] ?? Store["order_shipping_addresses"].FirstOrDefault(a => Is(a["order_id"], order["id"]))?["id"];
                    }
                    Add(list.Item1, child);
                }
            }
            return order;
        }

        #endregion

        #region Credentials

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith("/stores/" + StoreHash + "/"))
            {
                return new StandInResponse { Status = 404, Content = Encoding.UTF8.GetBytes("Not Found"), ContentType = "text/plain" };
            }
            if (request.Headers["X-Auth-Token"] != AccessToken)
            {
                return request.Path.Contains("/v3/") ? V3Error(401, "You are not authorized to access this resource.") : V2Error(401, "You are not authorized to access this resource.");
            }
            return null;
        }

        #endregion

        #region Catalog (v3)

        private static bool CategoryFilter(JObject category, StandInRequest r)
        {
            return In(category["id"], r.Query["id:in"]) && In(category["parent_id"], r.Query["parent_id:in"])
                && Equal(category["name"], r.Query["name"]) && Equal(category["page_title"], r.Query["page_title"])
                && (r.Query["search_keywords"] == null || ((string)category["search_keywords"] ?? "").Contains(r.Query["search_keywords"]))
                && (r.Query["is_visible"] == null || (bool?)category["is_visible"] == bool.Parse(r.Query["is_visible"]));
        }

        private static bool ProductFilter(JObject product, StandInRequest r)
        {
            return Equal(product["sku"], r.Query["sku"])
                && (r.Query["date_modified:min"] == null || Date(product["date_modified"]) >= Date(r.Query["date_modified:min"]));
        }

        private StandInResponse SaveProduct(JObject product, JObject sent)
        {
            var errors = new JObject();
            if (product == null)
            {
                foreach (var field in new[] { "name", "type", "weight", "price" }.Where(f => sent[f] == null || sent[f].Type == JTokenType.Null))
                {
                    errors[field] = field + " is a required field";
                }
            }
            if (sent["inventory_tracking"] != null && !Tracking.Contains((string)sent["inventory_tracking"]))
            {
                errors["inventory_tracking"] = "inventory_tracking must be one of " + string.Join(", ", Tracking);
            }
            foreach (var field in new[] { "inventory_level", "inventory_warning_level", "price" }.Where(f => sent[f] != null && (decimal)sent[f] < 0))
            {
                errors[field] = field + " must be 0 or more";
            }
            if (errors.HasValues)
            {
                return V3Error(422, "JSON data is missing or invalid", errors);
            }
            var sku = (string)sent["sku"];
            if (!string.IsNullOrEmpty(sku) && Store["products"].Any(p => p != product && (string)p["sku"] == sku))
            {
                return V3Error(409, "The product sku is a duplicate", new JObject { ["sku"] = "Sku " + sku + " is not unique" });
            }
            var now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss+00:00");
            var variants = sent["variants"] as JArray;
            sent.Remove("variants");
            if (product == null)
            {
                product = new JObject { ["inventory_level"] = 0, ["inventory_warning_level"] = 0, ["inventory_tracking"] = "none", ["is_visible"] = true, ["date_created"] = sent["date_created"] ?? now };
                Add("products", product);
                variants = variants ?? new JArray(new JObject { ["sku"] = sent["sku"], ["price"] = sent["price"] });
            }
            foreach (var property in sent.Properties().Where(p => p.Name != "id"))
            {
                product[property.Name] = property.Value.DeepClone();
            }
            product["date_modified"] = sent["date_modified"] ?? now;
            foreach (JObject variant in variants ?? new JArray())
            {
                variant["product_id"] = product["id"];
                variant["inventory_level"] = variant["inventory_level"] ?? 0;
                Add("variants", variant);
                product["base_variant_id"] = product["base_variant_id"] ?? variant["id"];
            }
            product["variants"] = new JArray(Store["variants"].Where(v => Is(v["product_id"], product["id"])));
            return V3One(product);
        }

        private StandInResponse UpdateVariant(string productId, string variantId, JObject sent)
        {
            var variant = Store["variants"].FirstOrDefault(v => Is(v["product_id"], productId) && Is(v["id"], variantId));
            if (variant == null)
            {
                return V3Error(404, "The requested variant was not found.");
            }
            if (sent["inventory_level"] != null && (int)sent["inventory_level"] < 0)
            {
                return V3Error(422, "JSON data is missing or invalid", new JObject { ["inventory_level"] = "inventory_level must be 0 or more" });
            }
            foreach (var property in sent.Properties().Where(p => p.Name != "id" && p.Name != "product_id"))
            {
                variant[property.Name] = property.Value.DeepClone();
            }
            Find("products", productId)["date_modified"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss+00:00");
            return V3One(variant);
        }

        #endregion

        #region Customers and orders (v2)

        private static bool DateFilter(JObject record, StandInRequest r)
        {
            return (r.Query["min_date_modified"] == null || Date(record["date_modified"]) >= Date(r.Query["min_date_modified"]))
                && (r.Query["min_date_created"] == null || Date(record["date_created"]) >= Date(r.Query["min_date_created"]));
        }

        private static bool OrderFilter(JObject order, StandInRequest r)
        {
            return DateFilter(order, r) && Equal(order["status_id"], r.Query["status_id"])
                && (r.Query["min_id"] == null || (long)order["id"] >= long.Parse(r.Query["min_id"]))
                && (r.Query["max_id"] == null || (long)order["id"] <= long.Parse(r.Query["max_id"]));
        }

        /// <summary>A copy of the record with each linked resource as v2 gives it: its url and resource path.</summary>
        private JObject Linked(JObject record, StandInRequest r, string resource, params string[] links)
        {
            var copy = (JObject)record.DeepClone();
            foreach (var link in links)
            {
                var path = $"/{resource}/{record["id"]}/{link}";
                copy[link] = new JObject { ["url"] = $"{ExternalUrl(r)}stores/{StoreHash}/v2{path}", ["resource"] = path };
            }
            return copy;
        }

        private IEnumerable<JObject> Children(string list, string key, StandInRequest r) => Store[list].Where(c => Is(c[key], r.Values["id"]));

        private StandInResponse OrderChildren(string list, StandInRequest r) =>
            Find("orders", r.Values["id"]) == null ? V2Error(404, "The requested order was not found.") : V2List(r, Children(list, "order_id", r));

        private StandInResponse UpdateOrder(StandInRequest r, JObject sent)
        {
            var order = Find("orders", r.Values["id"]);
            if (order == null)
            {
                return V2Error(404, "The requested order was not found.");
            }
            if (sent["status_id"] != null)
            {
                var status = sent["status_id"].Type == JTokenType.Integer ? Status((int)sent["status_id"]) : null;
                if (status == null)
                {
                    return V2Error(400, "The field 'status_id' is invalid.");
                }
                sent["status"] = status["name"];
            }
            foreach (var property in sent.Properties().Where(p => p.Name != "id"))
            {
                order[property.Name] = property.Value.DeepClone();
            }
            order["date_modified"] = V2Date(DateTime.UtcNow);
            return StandInResponse.Json(Linked(order, r, "orders", "products", "shipping_addresses", "coupons"));
        }

        private StandInResponse CreateShipment(string orderId, JObject sent)
        {
            var order = Find("orders", orderId);
            if (order == null)
            {
                return V2Error(404, "The requested order was not found.");
            }
            var address = Store["order_shipping_addresses"].FirstOrDefault(a => Is(a["order_id"], orderId) && Is(a["id"], sent["order_address_id"]));
            if (address == null)
            {
                return V2Error(400, "The field 'order_address_id' is invalid.");
            }
            var items = sent["items"] as JArray;
            if (items == null || items.Count == 0)
            {
                return V2Error(400, "The required field 'items' was not supplied.");
            }
            var lines = new List<Tuple<JObject, int>>();
            foreach (JObject item in items)
            {
                var line = Store["order_products"].FirstOrDefault(p => Is(p["order_id"], orderId) && Is(p["id"], item["order_product_id"]));
                var quantity = (int?)item["quantity"] ?? 0;
                if (line == null)
                {
                    return V2Error(400, $"The order product {item["order_product_id"]} is not on order {orderId}.");
                }
                if (quantity <= 0 || quantity > (int)line["quantity"] - (int)line["quantity_shipped"])
                {
                    return V2Error(400, $"The quantity {quantity} of order product {line["id"]} is more than is left to ship.");
                }
                lines.Add(Tuple.Create(line, quantity));
            }
            foreach (var line in lines)
            {
                line.Item1["quantity_shipped"] = (int)line.Item1["quantity_shipped"] + line.Item2;
                order["items_shipped"] = (int)order["items_shipped"] + line.Item2;
            }
            var shipped = (int)order["items_shipped"] == (int)order["items_total"];
            order["status_id"] = shipped ? 2 : 3;
            order["status"] = Status((int)order["status_id"])["name"];
            order["date_modified"] = V2Date(DateTime.UtcNow);
            if (shipped) order["date_shipped"] = order["date_modified"];
            var shipment = (JObject)sent.DeepClone();
            shipment["order_id"] = order["id"];
            shipment["customer_id"] = order["customer_id"];
            shipment["date_created"] = V2Date(DateTime.UtcNow);
            shipment["billing_address"] = order["billing_address"]?.DeepClone();
            shipment["shipping_address"] = address.DeepClone();
            Add("shipments", shipment);
            return StandInResponse.Json(shipment, 201);
        }

        private JObject Status(int id) => Store["order_statuses"].FirstOrDefault(s => (int)s["id"] == id);

        #endregion

        #region Answers

        /// <summary>Keeps a record under a new id; BigCommerce records carry their own dates.</summary>
        private void Add(string list, JObject record)
        {
            Store.Add(list, record);
            record.Remove("created_at");
            record.Remove("updated_at");
        }

        private JObject Find(string list, object id) => Store[list].FirstOrDefault(r => Is(r["id"], id));

        /// <summary>A page of a v3 list with its pagination, as ?page and ?limit ask.</summary>
        private static StandInResponse V3List(StandInRequest r, IEnumerable<JObject> records)
        {
            var all = records.ToList();
            int page = Page(r), limit = Limit(r);
            var data = all.Skip((page - 1) * limit).Take(limit).ToList();
            return StandInResponse.Json(new JObject
            {
                ["data"] = new JArray(data),
                ["meta"] = new JObject { ["pagination"] = new JObject { ["total"] = all.Count, ["count"] = data.Count, ["per_page"] = limit, ["current_page"] = page, ["total_pages"] = (all.Count + limit - 1) / limit } }
            });
        }

        private static StandInResponse V3One(JObject record) => StandInResponse.Json(new JObject { ["data"] = record, ["meta"] = new JObject() });

        /// <summary>A page of a v2 list, a bare array; an empty page is a 204 with no body.</summary>
        private static StandInResponse V2List(StandInRequest r, IEnumerable<JObject> records, bool paged = true)
        {
            var data = paged ? records.Skip((Page(r) - 1) * Limit(r)).Take(Limit(r)).ToList() : records.ToList();
            return data.Count == 0 ? new StandInResponse { Status = 204, Content = new byte[0] } : StandInResponse.Json(new JArray(data));
        }

        private static int Page(StandInRequest r) => int.Parse(r.Query["page"] ?? "1");
        private static int Limit(StandInRequest r) => int.Parse(r.Query["limit"] ?? "50");

        private static StandInResponse V3Error(int status, string title, JObject errors = null) =>
            StandInResponse.Json(new JObject { ["status"] = status, ["title"] = title, ["type"] = "https://developer.bigcommerce.com/api-docs/getting-started/api-status-codes", ["errors"] = errors ?? new JObject() }, status);

        private static StandInResponse V2Error(int status, string message) =>
            StandInResponse.Json(new JArray(new JObject { ["status"] = status, ["message"] = message }), status);

        #endregion

        #region Values

        private static bool Is(JToken value, object id) => value != null && value.Type != JTokenType.Null && value.ToString() == Convert.ToString(id is JValue v ? v.Value : id, CultureInfo.InvariantCulture);

        private static bool Equal(JToken value, string wanted) => wanted == null || (value != null && value.ToString() == wanted);

        private static bool In(JToken value, string list) => list == null || list.Split(',').Contains(value?.ToString());

        /// <summary>A date as v2 writes it, e.g. Tue, 20 Nov 2012 00:00:00 +0000.</summary>
        private static string V2Date(DateTime utc) => utc.ToString("ddd, dd MMM yyyy HH:mm:ss +0000", CultureInfo.InvariantCulture);

        /// <summary>Writes the dates of a v2 record given as DateTimes (or now) in the v2 form.</summary>
        private static void V2Dates(JObject record)
        {
            foreach (var name in new[] { "date_created", "date_modified" })
            {
                record[name] = V2Date(record[name] == null ? DateTime.UtcNow : Date(record[name]).UtcDateTime);
            }
        }

        private static DateTimeOffset Date(JToken value) =>
            value.Type == JTokenType.Date ? new DateTimeOffset(((DateTime)value).ToUniversalTime()) : Date((string)value);

        private static DateTimeOffset Date(string value) =>
            DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

        #endregion
    }
}
