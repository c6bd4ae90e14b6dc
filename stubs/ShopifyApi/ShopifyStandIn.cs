// Stands in for the Shopify Admin API (REST 2023-10, and the GraphQL file upload mutations) of one
// shop, https://<shop>.myshopify.com, for the endpoints the Shopify connector calls. It keeps what it
// is sent and seeded with (customers, products with their variants and inventory items, inventory
// levels, orders with their fulfillment orders, fulfillments and transactions, metafields, files)
// and answers reads from that store, paged by page_info cursors in the Link header as Shopify does.
// It issues an access token from the credentials it is started with, and answers 401 to a request
// that carries neither that token nor those credentials.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ShopifyApi
{
    public class ShopifyStandIn : StandInServer
    {
        private const string Api = "/admin/api/{version}/";
        private const int BucketSize = 400;
        private const double LeakPerSecond = 20;
        private double _bucket;
        private DateTime _lastCall = DateTime.UtcNow;
        private int _orderNumber = 1000;

        public string Shop { get; }
        public string ApiKey { get; }
        public string ApiPassword { get; }

        /// <summary>The Admin API access token of the shop's custom app.</summary>
        public string AccessToken { get; }

        /// <summary>The files uploaded to staged upload targets, by their resource URL.</summary>
        public Dictionary<string, byte[]> Uploads { get; } = new Dictionary<string, byte[]>();

        public ShopifyStandIn(string shop, string apiKey, string apiPassword)
        {
            Shop = shop;
            ApiKey = apiKey;
            ApiPassword = apiPassword;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(apiPassword)))
            {
                AccessToken = "shpat_" + BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(shop + apiKey))).Replace("-", "").Substring(0, 32).ToLower();
            }
            Reset();

            Route("GET", Api + "shop.json", r => One("shop", Store["shop"][0], r));

            Route("GET", Api + "customers/count.json", r => Count(r, Store["customers"]));
            Route("GET", Api + "customers/search.json", r => List(r, "customers", Store["customers"].Where(c => Search(c, r.Query["query"]))));
            Route("GET", Api + "customers.json", r => List(r, "customers", Store["customers"]));
            Route("POST", Api + "customers.json", r => SaveCustomer(null, Sent(r, "customer")));
            Route("GET", Api + "customers/{id}.json", r => One("customer", Find("customers", r), r));
            Route("PUT", Api + "customers/{id}.json", r => Find("customers", r) == null ? NotFound() : SaveCustomer(Find("customers", r), Sent(r, "customer")));
            Route("GET", Api + "customers/{id}/addresses.json", r => Find("customers", r) == null ? NotFound() : List(r, "addresses", Find("customers", r)["addresses"]?.Cast<JObject>() ?? new JObject[0]));

            Route("GET", Api + "{resource}/{id}/metafields.json", r => Owner(r) == null ? NotFound() : List(r, "metafields", MetaFields(r)));
            Route("POST", Api + "{resource}/{id}/metafields.json", r => Owner(r) == null ? NotFound() : CreateMetaField(r, Sent(r, "metafield")));
            Route("PUT", Api + "{resource}/{id}/metafields/{metafield}.json", r => UpdateMetaField(r, Sent(r, "metafield")));

            Route("GET", Api + "orders/count.json", r => Count(r, Store["orders"], OrderFilter));
            Route("GET", Api + "orders.json", r => List(r, "orders", Store["orders"], OrderFilter));
            Route("GET", Api + "orders/{id}.json", r => One("order", Find("orders", r), r));
            Route("PUT", Api + "orders/{id}.json", r => Find("orders", r) == null ? NotFound() : Json("order", Store.Update(Find("orders", r), Sent(r, "order"))));
            Route("GET", Api + "orders/{id}/transactions.json", r => Find("orders", r) == null ? NotFound() : List(r, "transactions", OfOrder("transactions", r)));
            Route("POST", Api + "orders/{id}/transactions.json", r => Find("orders", r) == null ? NotFound() : CreateTransaction(Find("orders", r), Sent(r, "transaction")));
            Route("GET", Api + "orders/{id}/risks.json", r => Find("orders", r) == null ? NotFound() : List(r, "risks", OfOrder("risks", r)));
            Route("GET", Api + "orders/{id}/fulfillment_orders.json", r => Find("orders", r) == null ? NotFound() : List(r, "fulfillment_orders", OfOrder("fulfillment_orders", r)));
            Route("POST", Api + "fulfillments.json", r => CreateFulfillment(Sent(r, "fulfillment")));

            Route("GET", Api + "checkouts/count.json", r => Count(r, Store["checkouts"], CheckoutFilter));
            Route("GET", Api + "checkouts.json", r => List(r, "checkouts", Store["checkouts"], CheckoutFilter));

            Route("GET", Api + "products/count.json", r => Count(r, Store["products"], ProductFilter));
            Route("GET", Api + "products.json", r => List(r, "products", Store["products"], ProductFilter));
            Route("POST", Api + "products.json", r => SaveProduct(null, Sent(r, "product")));
            Route("GET", Api + "products/{id}.json", r => One("product", Find("products", r), r));
            Route("PUT", Api + "products/{id}.json", r => Find("products", r) == null ? NotFound() : SaveProduct(Find("products", r), Sent(r, "product")));
            Route("GET", Api + "variants/{id}.json", r => One("variant", Variant(long.Parse(r.Values["id"])), r));

            Route("GET", Api + "locations.json", r => List(r, "locations", Store["locations"]));
            Route("GET", Api + "inventory_items.json", r => List(r, "inventory_items", Store["inventory_items"]));
            Route("PUT", Api + "inventory_items/{id}.json", r => Find("inventory_items", r) == null ? NotFound() : UpdateInventoryItem(Find("inventory_items", r), Sent(r, "inventory_item")));
            Route("GET", Api + "inventory_levels.json", r => InventoryLevels(r));
            Route("POST", Api + "inventory_levels/set.json", r => SetInventoryLevel((JObject)r.Json()));

            Route("GET", Api + "shopify_payments/payouts.json", r => List(r, "payouts", Store["payouts"], PaymentFilter, true));
            Route("GET", Api + "shopify_payments/payouts/{id}.json", r => One("payout", Find("payouts", r), r));
            Route("GET", Api + "shopify_payments/balance/transactions.json", r => List(r, "transactions", Store["balance_transactions"], PaymentFilter, true));

            Route("POST", Api + "graphql.json", GraphQl);
            Route("POST", "/staged-uploads/{id}", ReceiveUpload);

            Start(shop + ".myshopify.com");
        }

        #region Seeding

        /// <summary>Empties the shop: only its own record is left.</summary>
        public void Reset()
        {
            Store.Clear();
            Uploads.Clear();
            _orderNumber = 1000;
            lock (Requests) Requests.Clear();
            Store.Add("shop", new JObject
            {
                ["name"] = Shop, ["email"] = $"owner@{Shop}.test", ["domain"] = $"{Shop}.myshopify.com", ["myshopify_domain"] = $"{Shop}.myshopify.com",
                ["currency"] = "GBP", ["country_code"] = "GB", ["iana_timezone"] = "Europe/London", ["plan_name"] = "shopify_plus", ["plan_display_name"] = "Shopify Plus"
            });
        }

        /// <summary>Adds a product as the shop's admin does, with its variants and their inventory items.</summary>
        public JObject AddProduct(JObject product) => (JObject)SaveProduct(null, product).Body["product"];

        /// <summary>
        /// Places an order as the shop's checkout does: numbers it, gives its line items ids and
        /// their fulfillable quantities, and makes its fulfillment order at the order's location
        /// (or the shop's first one).
        /// </summary>
        public JObject AddOrder(JObject order)
        {
            var number = ++_orderNumber;
            order["order_number"] = number;
            order["name"] = order["name"] ?? "#" + number;
            order["financial_status"] = order["financial_status"] ?? "pending";
            order["currency"] = order["currency"] ?? "GBP";
            if (order["line_items"] == null) order["line_items"] = new JArray();
            var lines = (JArray)order["line_items"];
            foreach (JObject line in lines)
            {
                line["id"] = Store.NextId();
                line["fulfillable_quantity"] = line["quantity"];
                line["fulfillment_status"] = null;
            }
            if (order["total_price"] == null)
            {
                order["total_price"] = Money(lines.Sum(l => Amount(l["price"]) * (int)l["quantity"]));
            }
            Store.Add("orders", order);
            var location = (long?)order["location_id"] ?? (long?)Store["locations"].FirstOrDefault()?["id"];
            var fulfillmentOrderId = Store.NextId();
            Store.Add("fulfillment_orders", new JObject
            {
                ["id"] = fulfillmentOrderId, ["order_id"] = order["id"], ["assigned_location_id"] = location, ["status"] = "open",
                ["supported_actions"] = new JArray("create_fulfillment"),
                ["line_items"] = new JArray(lines.Select(l => new JObject
                {
                    ["id"] = Store.NextId(), ["fulfillment_order_id"] = fulfillmentOrderId, ["line_item_id"] = l["id"], ["variant_id"] = l["variant_id"],
                    ["quantity"] = l["quantity"], ["fulfillable_quantity"] = l["quantity"]
                }))
            });
            return order;
        }

        #endregion

        #region Authentication and rate limit

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path.StartsWith("/staged-uploads/"))
            {
                return null;
            }
            var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(ApiKey + ":" + ApiPassword));
            if (request.Headers["X-Shopify-Access-Token"] != AccessToken && request.Headers["Authorization"] != basic)
            {
                return StandInResponse.Json(new JObject { ["errors"] = "[API] Invalid API key or access token (unrecognized login or wrong password)" }, 401);
            }
            // A leaky bucket: each call adds one, and the bucket drains at a steady rate.
            var now = DateTime.UtcNow;
            _bucket = Math.Max(0, _bucket - (now - _lastCall).TotalSeconds * LeakPerSecond);
            _lastCall = now;
            if (_bucket + 1 > BucketSize)
            {
                var throttled = StandInResponse.Json(new JObject { ["errors"] = "Exceeded 20 calls per second for api client. Reduce request rates to resume uninterrupted service." }, 429);
                throttled.Headers["Retry-After"] = "1.0";
                return throttled;
            }
            _bucket++;
            return null;
        }

        protected override void Answering(StandInRequest request, StandInResponse response)
        {
            if (response.Status != 401 && request.Path.StartsWith("/admin/api/"))
            {
                response.Headers["X-Shopify-Shop-Api-Call-Limit"] = $"{(int)Math.Ceiling(_bucket)}/{BucketSize}";
            }
        }

        #endregion

        #region Reading

        /// <summary>
        /// One page of the records that pass the filters, ordered by id (newest first where
        /// Shopify lists so). The next and previous pages are linked by page_info cursors that
        /// carry the first request's filters.
        /// </summary>
        private StandInResponse List(StandInRequest request, string key, IEnumerable<JObject> records, Func<JObject, NameValueCollection, bool> filter = null, bool newestFirst = false)
        {
            var query = request.Query;
            var offset = 0;
            if (request.Query["page_info"] != null)
            {
                var cursor = JsonConvert.DeserializeObject<JObject>(Encoding.UTF8.GetString(Convert.FromBase64String(request.Query["page_info"].Replace('-', '+').Replace('_', '/') + new string('=', (4 - request.Query["page_info"].Length % 4) % 4))), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                query = new NameValueCollection();
                foreach (var property in ((JObject)cursor["query"]).Properties()) query[property.Name] = (string)property.Value;
                offset = (int)cursor["offset"];
            }
            var limit = Math.Min(int.Parse(request.Query["limit"] ?? "50"), 250);
            var matched = records.Where(r => Matches(r, query) && (filter == null || filter(r, query)));
            var all = (newestFirst ? matched.OrderByDescending(r => (long?)r["id"]) : matched.OrderBy(r => (long?)r["id"])).ToList();
            var response = StandInResponse.Json(new JObject { [key] = new JArray(all.Skip(offset).Take(limit).Select(r => Fields(r, query["fields"]))) });
            var links = new List<string>();
            if (offset + limit < all.Count) links.Add(Link(request, query, offset + limit, limit, "next"));
            if (offset > 0) links.Add(Link(request, query, Math.Max(0, offset - limit), limit, "previous"));
            if (links.Count > 0) response.Headers["Link"] = string.Join(", ", links);
            return response;
        }

        private string Link(StandInRequest request, NameValueCollection query, int offset, int limit, string rel)
        {
            var filters = new JObject();
            foreach (var name in query.AllKeys.Where(k => k != null && k != "limit" && k != "page_info")) filters[name] = query[name];
            var cursor = Convert.ToBase64String(Encoding.UTF8.GetBytes(new JObject { ["query"] = filters, ["offset"] = offset }.ToString())).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return $"<{ExternalUrl(request)}{request.Path.TrimStart('/')}?limit={limit}&page_info={cursor}>; rel=\"{rel}\"";
        }

        private StandInResponse Count(StandInRequest request, IEnumerable<JObject> records, Func<JObject, NameValueCollection, bool> filter = null)
        {
            return StandInResponse.Json(new JObject { ["count"] = records.Count(r => Matches(r, request.Query) && (filter == null || filter(r, request.Query))) });
        }

        private StandInResponse One(string key, JObject record, StandInRequest request)
        {
            return record == null ? NotFound() : StandInResponse.Json(new JObject { [key] = Fields(record, request.Query["fields"]) });
        }

        /// <summary>The filters every list takes: ids, since_id, last_id and the created/updated date bounds.</summary>
        private static bool Matches(JObject record, NameValueCollection query)
        {
            var id = (long?)record["id"];
            if (query["ids"] != null && !query["ids"].Split(',').Select(long.Parse).Contains(id ?? 0)) return false;
            if (query["since_id"] != null && !(id > long.Parse(query["since_id"]))) return false;
            if (query["last_id"] != null && !(id < long.Parse(query["last_id"]))) return false;
            foreach (var field in new[] { "created_at", "updated_at" })
            {
                var value = Date(record[field]);
                if (query[field + "_min"] != null && !(value >= Date(query[field + "_min"]))) return false;
                if (query[field + "_max"] != null && !(value <= Date(query[field + "_max"]))) return false;
            }
            return true;
        }

        private static JObject Fields(JObject record, string fields)
        {
            if (string.IsNullOrEmpty(fields)) return record;
            var names = fields.Split(',');
            return new JObject(record.Properties().Where(p => names.Contains(p.Name)).Select(p => new JProperty(p.Name, p.Value)));
        }

        /// <summary>Terms such as "email:bob@x.test"; a value matches the start of the field, ignoring case.</summary>
        private static bool Search(JObject customer, string query)
        {
            return (query ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(term =>
            {
                var parts = term.Split(new[] { ':' }, 2);
                var fields = parts.Length == 2 ? new[] { parts[0] } : new[] { "first_name", "last_name", "email" };
                var value = parts[parts.Length - 1];
                return fields.Any(f => ((string)customer[f] ?? "").StartsWith(value, StringComparison.OrdinalIgnoreCase));
            });
        }

        /// <summary>Orders are open unless a status is asked for; financial and fulfillment status filter as Shopify names them.</summary>
        private static bool OrderFilter(JObject order, NameValueCollection query)
        {
            var status = query["status"] ?? "open";
            var closed = IsSet(order["closed_at"]);
            var cancelled = IsSet(order["cancelled_at"]);
            if (status == "open" && (closed || cancelled) || status == "closed" && !closed || status == "cancelled" && !cancelled) return false;
            var financial = query["financial_status"];
            var paid = (string)order["financial_status"];
            if (financial != null && financial != "any" && (financial == "unpaid" ? paid != "authorized" && paid != "pending" : paid != financial)) return false;
            var fulfillment = (string)order["fulfillment_status"];
            switch (query["fulfillment_status"])
            {
                case "shipped": return fulfillment == "fulfilled";
                case "partial": return fulfillment == "partial";
                case "unshipped": return fulfillment == null;
                case "unfulfilled": return fulfillment == null || fulfillment == "partial";
            }
            return query["name"] == null || (string)order["name"] == query["name"] || (string)order["name"] == "#" + query["name"];
        }

        private static bool CheckoutFilter(JObject checkout, NameValueCollection query)
        {
            var completed = IsSet(checkout["completed_at"]);
            return (query["status"] ?? "open") == "open" ? !completed : completed;
        }

        private static bool ProductFilter(JObject product, NameValueCollection query)
        {
            var published = IsSet(product["published_at"]);
            return query["published_status"] == "published" ? published : query["published_status"] == "unpublished" ? !published : true;
        }

        private static bool PaymentFilter(JObject record, NameValueCollection query)
        {
            return (query["status"] == null || (string)record["status"] == query["status"])
                && (query["payout_id"] == null || (string)record["payout_id"] == query["payout_id"])
                && (query["payout_status"] == null || (string)record["payout_status"] == query["payout_status"]);
        }

        private StandInResponse InventoryLevels(StandInRequest request)
        {
            var items = request.Query["inventory_item_ids"]?.Split(',').Select(long.Parse).ToList();
            var locations = request.Query["location_ids"]?.Split(',').Select(long.Parse).ToList();
            if (items == null && locations == null)
            {
                return StandInResponse.Json(new JObject { ["errors"] = new JObject { ["inventory_item_ids"] = new JArray("inventory_item_ids or location_ids must be present") } }, 422);
            }
            return List(request, "inventory_levels", Store["inventory_levels"].Where(l => (items == null || items.Contains((long)l["inventory_item_id"])) && (locations == null || locations.Contains((long)l["location_id"]))));
        }

        #endregion

        #region Writing

        private StandInResponse SaveCustomer(JObject customer, JObject sent)
        {
            var email = (string)sent["email"] ?? (string)customer?["email"];
            if (email != null && Store["customers"].Any(c => c != customer && string.Equals((string)c["email"], email, StringComparison.OrdinalIgnoreCase)))
            {
                return Invalid("email", "has already been taken");
            }
            if (customer == null && new[] { "email", "phone", "first_name", "last_name" }.All(f => string.IsNullOrEmpty((string)sent[f])))
            {
                return Invalid("customer", "must have a name, phone number or email address");
            }
            var addresses = new JArray(((JArray)customer?["addresses"] ?? new JArray()).Select(a => a.DeepClone()));
            foreach (JObject address in (JArray)sent["addresses"] ?? new JArray())
            {
                var existing = addresses.Cast<JObject>().FirstOrDefault(a => address["id"] != null && (long)a["id"] == (long)address["id"]);
                if (address["id"] != null && existing == null)
                {
                    return Invalid("addresses", $"address {address["id"]} does not belong to this customer");
                }
                if (existing == null)
                {
                    address["id"] = Store.NextId();
                    addresses.Add(existing = new JObject());
                }
                foreach (var property in address.Properties()) existing[property.Name] = property.Value.DeepClone();
            }
            sent.Remove("addresses");
            var created = customer == null;
            customer = created ? Store.Add("customers", new JObject { ["state"] = "disabled", ["orders_count"] = 0, ["total_spent"] = "0.00" }) : customer;
            Store.Update(customer, sent);
            foreach (JObject address in addresses)
            {
                address["customer_id"] = customer["id"];
                address["default"] = address == addresses.First;
            }
            customer["addresses"] = addresses;
            customer["default_address"] = addresses.FirstOrDefault()?.DeepClone();
            return Json("customer", customer, created ? 201 : 200);
        }

        /// <summary>The record a nested path belongs to: a customer, order, product or variant.</summary>
        private JObject Owner(StandInRequest request)
        {
            var id = long.Parse(request.Values["id"]);
            return request.Values["resource"] == "variants" ? Variant(id) : Store.Find(request.Values["resource"], id);
        }

        private IEnumerable<JObject> MetaFields(StandInRequest request)
        {
            return Store["metafields"].Where(m => (string)m["owner_resource"] == request.Values["resource"].TrimEnd('s') && (string)m["owner_id"] == request.Values["id"]);
        }

        private StandInResponse CreateMetaField(StandInRequest request, JObject sent)
        {
            foreach (var field in new[] { "namespace", "key", "value", "type" })
            {
                if (string.IsNullOrEmpty((string)sent[field])) return Invalid(field, "can't be blank");
            }
            if (MetaFields(request).Any(m => (string)m["namespace"] == (string)sent["namespace"] && (string)m["key"] == (string)sent["key"]))
            {
                return Invalid("key", "must be unique within this namespace on this resource");
            }
            sent["owner_id"] = long.Parse(request.Values["id"]);
            sent["owner_resource"] = request.Values["resource"].TrimEnd('s');
            var metaField = Store.Add("metafields", sent);
            metaField["admin_graphql_api_id"] = "gid://shopify/Metafield/" + metaField["id"];
            return Json("metafield", metaField, 201);
        }

        private StandInResponse UpdateMetaField(StandInRequest request, JObject sent)
        {
            var metaField = Owner(request) == null ? null : MetaFields(request).FirstOrDefault(m => (string)m["id"] == request.Values["metafield"]);
            if (metaField == null) return NotFound();
            foreach (var field in new[] { "value", "type", "description" })
            {
                if (sent[field] != null) metaField[field] = sent[field];
            }
            metaField["updated_at"] = JsonStore.Now();
            return Json("metafield", metaField);
        }

        /// <summary>
        /// Records a payment, then sets the order's financial status from all its successful
        /// transactions: refunded, paid, partially paid or authorized.
        /// </summary>
        private StandInResponse CreateTransaction(JObject order, JObject sent)
        {
            var kinds = new[] { "authorization", "capture", "sale", "void", "refund" };
            if (!kinds.Contains((string)sent["kind"]))
            {
                return Invalid("kind", "is not included in the list");
            }
            var transactions = Store["transactions"].Where(t => (long)t["order_id"] == (long)order["id"]).ToList();
            Func<string, decimal> total = kind => transactions.Where(t => (string)t["kind"] == kind).Sum(t => Amount(t["amount"]));
            var received = total("sale") + total("capture");
            if (sent["amount"] == null && (string)sent["kind"] == "refund")
            {
                return Invalid("amount", "can't be blank");
            }
            sent["amount"] = Money(sent["amount"] != null ? Amount(sent["amount"]) : Amount(order["total_price"]) - received);
            sent["order_id"] = order["id"];
            sent["status"] = "success";
            sent["currency"] = sent["currency"] ?? order["currency"];
            sent["gateway"] = sent["gateway"] ?? "manual";
            sent["processed_at"] = sent["processed_at"] ?? JsonStore.Now();
            var transaction = Store.Add("transactions", sent);
            transactions.Add(transaction);
            received = total("sale") + total("capture");
            var refunded = total("refund");
            order["financial_status"] = refunded > 0 ? (refunded >= received ? "refunded" : "partially_refunded")
                : received >= Amount(order["total_price"]) ? "paid" : received > 0 ? "partially_paid" : total("authorization") > 0 ? "authorized" : order["financial_status"];
            order["updated_at"] = JsonStore.Now();
            return Json("transaction", transaction, 201);
        }

        /// <summary>
        /// Fulfils the quantities asked for (or all that remain) of the fulfillment order lines,
        /// after checking them all, and carries the fulfilled quantities to the order's line items
        /// and its fulfillment status.
        /// </summary>
        private StandInResponse CreateFulfillment(JObject sent)
        {
            var groups = ((JArray)sent["line_items_by_fulfillment_order"] ?? new JArray()).Cast<JObject>().ToList();
            if (groups.Count == 0)
            {
                return Invalid("line_items_by_fulfillment_order", "can't be blank");
            }
            var work = new List<Tuple<JObject, int>>();
            JObject order = null;
            foreach (var group in groups)
            {
                var fulfillmentOrder = Store.Find("fulfillment_orders", (long)group["fulfillment_order_id"]);
                if (fulfillmentOrder == null || (string)fulfillmentOrder["status"] == "closed")
                {
                    return StandInResponse.Json(new JObject { ["errors"] = new JArray($"Fulfillment order {group["fulfillment_order_id"]} does not exist or is closed.") }, 422);
                }
                order = Store.Find("orders", (long)fulfillmentOrder["order_id"]);
                var lines = ((JArray)fulfillmentOrder["line_items"]).Cast<JObject>();
                var asked = (JArray)group["fulfillment_order_line_items"];
                foreach (var item in asked?.Cast<JObject>() ?? lines.Where(l => (int)l["fulfillable_quantity"] > 0).Select(l => new JObject { ["id"] = l["id"], ["quantity"] = l["fulfillable_quantity"] }))
                {
                    var line = lines.FirstOrDefault(l => (long)l["id"] == (long)item["id"]);
                    if (line == null || (int)item["quantity"] > (int)line["fulfillable_quantity"] - work.Where(w => w.Item1 == line).Sum(w => w.Item2))
                    {
                        return StandInResponse.Json(new JObject { ["errors"] = new JArray("Invalid fulfillment order line item quantity requested.") }, 422);
                    }
                    work.Add(Tuple.Create(line, (int)item["quantity"]));
                }
            }
            var fulfilledLines = new JArray();
            foreach (var step in work)
            {
                step.Item1["fulfillable_quantity"] = (int)step.Item1["fulfillable_quantity"] - step.Item2;
                var orderLine = ((JArray)order["line_items"]).Cast<JObject>().First(l => (long)l["id"] == (long)step.Item1["line_item_id"]);
                orderLine["fulfillable_quantity"] = (int)orderLine["fulfillable_quantity"] - step.Item2;
                orderLine["fulfillment_status"] = (int)orderLine["fulfillable_quantity"] == 0 ? "fulfilled" : "partial";
                var fulfilledLine = (JObject)orderLine.DeepClone();
                fulfilledLine["quantity"] = step.Item2;
                fulfilledLines.Add(fulfilledLine);
            }
            foreach (var fulfillmentOrder in groups.Select(g => Store.Find("fulfillment_orders", (long)g["fulfillment_order_id"])).Distinct())
            {
                var done = fulfillmentOrder["line_items"].All(l => (int)l["fulfillable_quantity"] == 0);
                fulfillmentOrder["status"] = done ? "closed" : "in_progress";
                fulfillmentOrder["supported_actions"] = done ? new JArray() : new JArray("create_fulfillment");
            }
            order["fulfillment_status"] = order["line_items"].All(l => (int)l["fulfillable_quantity"] == 0) ? "fulfilled" : "partial";
            order["updated_at"] = JsonStore.Now();
            var tracking = (JObject)sent["tracking_info"] ?? new JObject();
            var fulfillment = Store.Add("fulfillments", new JObject
            {
                ["order_id"] = order["id"], ["status"] = "success", ["service"] = "manual",
                ["location_id"] = Store.Find("fulfillment_orders", (long)groups[0]["fulfillment_order_id"])["assigned_location_id"],
                ["name"] = $"{order["name"]}.{Store["fulfillments"].Count(f => (long)f["order_id"] == (long)order["id"]) + 1}",
                ["notify_customer"] = sent["notify_customer"], ["origin_address"] = sent["origin_address"],
                ["tracking_company"] = tracking["company"], ["tracking_number"] = tracking["number"], ["tracking_url"] = tracking["url"],
                ["tracking_numbers"] = new JArray(tracking["number"] == null ? new JToken[0] : new[] { tracking["number"] }),
                ["tracking_urls"] = new JArray(tracking["url"] == null ? new JToken[0] : new[] { tracking["url"] }),
                ["line_items"] = fulfilledLines
            });
            order["fulfillments"] = new JArray(((JArray)order["fulfillments"] ?? new JArray()).Concat(new[] { fulfillment.DeepClone() }));
            return Json("fulfillment", fulfillment, 201);
        }

        /// <summary>
        /// Creates or updates a product. Variants sent replace the product's variants: those with
        /// an id are updated, the others created with an inventory item of their own.
        /// </summary>
        private StandInResponse SaveProduct(JObject product, JObject sent)
        {
            var created = product == null;
            if (created && string.IsNullOrEmpty((string)sent["title"]))
            {
                return Invalid("title", "can't be blank");
            }
            var sentVariants = (JArray)sent["variants"] ?? (created ? new JArray(new JObject()) : null);
            sent.Remove("variants");
            if (created)
            {
                product = Store.Add("products", new JObject
                {
                    ["handle"] = ((string)sent["title"]).ToLower().Replace(' ', '-'), ["status"] = "active", ["published_at"] = JsonStore.Now(),
                    ["vendor"] = Shop, ["product_type"] = "", ["variants"] = new JArray()
                });
            }
            Store.Update(product, sent);
            if (sentVariants != null)
            {
                var variants = new JArray();
                foreach (JObject variant in sentVariants)
                {
                    var existing = variant["id"] == null ? null : product["variants"].Cast<JObject>().FirstOrDefault(v => (long)v["id"] == (long)variant["id"]);
                    if (variant["id"] != null && existing == null) return Invalid("variants", $"variant {variant["id"]} does not belong to this product");
                    if (existing == null)
                    {
                        var item = Store.Add("inventory_items", new JObject { ["sku"] = variant["sku"] ?? "", ["tracked"] = true, ["requires_shipping"] = true });
                        existing = new JObject
                        {
                            ["id"] = Store.NextId(), ["product_id"] = product["id"], ["title"] = variant["option1"] ?? "Default Title", ["option1"] = variant["option1"] ?? "Default Title",
                            ["price"] = "0.00", ["sku"] = "", ["inventory_item_id"] = item["id"], ["inventory_quantity"] = 0, ["inventory_management"] = "shopify", ["created_at"] = JsonStore.Now()
                        };
                    }
                    Store.Update(existing, variant);
                    existing["price"] = Money(Amount(existing["price"]));
                    existing["position"] = variants.Count + 1;
                    var inventoryItem = Store.Find("inventory_items", (long)existing["inventory_item_id"]);
                    inventoryItem["sku"] = existing["sku"];
                    variants.Add(existing);
                }
                product["variants"] = variants;
            }
            return Json("product", product, created ? 201 : 200);
        }

        private StandInResponse UpdateInventoryItem(JObject item, JObject sent)
        {
            Store.Update(item, sent);
            var variant = Store["products"].SelectMany(p => p["variants"].Cast<JObject>()).FirstOrDefault(v => (long?)v["inventory_item_id"] == (long)item["id"]);
            if (variant != null) variant["sku"] = item["sku"];
            return Json("inventory_item", item);
        }

        /// <summary>Sets the quantity available of an inventory item at a location, and the variant's total.</summary>
        private StandInResponse SetInventoryLevel(JObject sent)
        {
            var item = Store.Find("inventory_items", (long?)sent["inventory_item_id"] ?? 0);
            if (Store.Find("locations", (long?)sent["location_id"] ?? 0) == null || item == null)
            {
                return StandInResponse.Json(new JObject { ["errors"] = new JArray("Inventory item or location does not exist") }, 422);
            }
            if (sent["available"] == null)
            {
                return Invalid("available", "Required parameter missing or invalid");
            }
            if (!(bool)item["tracked"])
            {
                return StandInResponse.Json(new JObject { ["errors"] = new JArray("Inventory item does not have inventory tracking enabled") }, 422);
            }
            var level = Store["inventory_levels"].FirstOrDefault(l => (long)l["inventory_item_id"] == (long)item["id"] && (long)l["location_id"] == (long)sent["location_id"]);
            if (level == null)
            {
                Store["inventory_levels"].Add(level = new JObject { ["inventory_item_id"] = item["id"], ["location_id"] = sent["location_id"] });
                level["admin_graphql_api_id"] = $"gid://shopify/InventoryLevel/{sent["location_id"]}?inventory_item_id={item["id"]}";
            }
            level["available"] = (int)sent["available"];
            level["updated_at"] = JsonStore.Now();
            var variant = Store["products"].SelectMany(p => p["variants"].Cast<JObject>()).FirstOrDefault(v => (long?)v["inventory_item_id"] == (long)item["id"]);
            if (variant != null) variant["inventory_quantity"] = Store["inventory_levels"].Where(l => (long)l["inventory_item_id"] == (long)item["id"]).Sum(l => (int)l["available"]);
            return Json("inventory_level", level);
        }

        #endregion

        #region Files (GraphQL)

        /// <summary>The two file mutations: stagedUploadsCreate gives upload targets on this server, fileCreate makes the files.</summary>
        private StandInResponse GraphQl(StandInRequest request)
        {
            var body = (JObject)request.Json();
            var query = (string)body["query"] ?? "";
            var variables = (JObject)body["variables"] ?? new JObject();
            if (query.Contains("stagedUploadsCreate("))
            {
                var targets = new JArray();
                foreach (JObject input in (JArray)variables["input"])
                {
                    var upload = Store.Add("staged_uploads", new JObject { ["filename"] = input["filename"], ["mime_type"] = input["mimeType"], ["resource"] = input["resource"] });
                    var url = $"{Url}staged-uploads/{upload["id"]}";
                    upload["key"] = $"tmp/{upload["id"]}/{input["filename"]}";
                    upload["resource_url"] = $"{url}/{Uri.EscapeDataString((string)input["filename"])}";
                    targets.Add(new JObject
                    {
                        ["url"] = url, ["resourceUrl"] = upload["resource_url"],
                        ["parameters"] = new JArray(new JObject { ["name"] = "key", ["value"] = upload["key"] }, new JObject { ["name"] = "Content-Type", ["value"] = input["mimeType"] })
                    });
                }
                return Data("stagedUploadsCreate", new JObject { ["stagedTargets"] = targets, ["userErrors"] = new JArray() });
            }
            if (query.Contains("fileCreate("))
            {
                var files = new JArray();
                var errors = new JArray();
                foreach (JObject input in (JArray)variables["files"])
                {
                    var source = (string)input["originalSource"];
                    if (string.IsNullOrEmpty(source) || source.StartsWith(Url) && !Uploads.ContainsKey(source))
                    {
                        errors.Add(new JObject { ["field"] = "files.originalSource", ["message"] = "The original source is not a file that was uploaded or a URL" });
                        continue;
                    }
                    var type = (string)input["contentType"] == "IMAGE" ? "MediaImage" : (string)input["contentType"] == "VIDEO" ? "Video" : "GenericFile";
                    var file = Store.Add("files", new JObject { ["id"] = $"gid://shopify/{type}/{Store.NextId()}", ["alt"] = input["alt"], ["fileStatus"] = "UPLOADED", ["originalSource"] = source, ["contentType"] = input["contentType"] });
                    file["createdAt"] = file["created_at"];
                    files.Add(new JObject { ["alt"] = file["alt"], ["createdAt"] = file["createdAt"], ["fileErrors"] = new JArray(), ["fileStatus"] = file["fileStatus"], ["id"] = file["id"] });
                }
                return Data("fileCreate", new JObject { ["files"] = files, ["userErrors"] = errors });
            }
            return StandInResponse.Json(new JObject { ["errors"] = new JArray(new JObject { ["message"] = "This query is not served by the stand-in" }) });
        }

        /// <summary>A staged upload target takes the form the target's parameters and the file, once.</summary>
        private StandInResponse ReceiveUpload(StandInRequest request)
        {
            var upload = Store.Find("staged_uploads", long.Parse(request.Values["id"]));
            var form = request.Form();
            if (upload == null || !form.ContainsKey("key") || Encoding.UTF8.GetString(form["key"]) != (string)upload["key"] || !form.ContainsKey("file") || Uploads.ContainsKey((string)upload["resource_url"]))
            {
                return StandInResponse.Json(new JObject { ["errors"] = "Access denied" }, 403);
            }
            Uploads[(string)upload["resource_url"]] = form["file"];
            return StandInResponse.Json(null, 201);
        }

        private static StandInResponse Data(string name, JObject payload) => StandInResponse.Json(new JObject { ["data"] = new JObject { [name] = payload } });

        #endregion

        #region Helpers

        private JObject Find(string list, StandInRequest request) => Store.Find(list, long.Parse(request.Values["id"]));

        private IEnumerable<JObject> OfOrder(string list, StandInRequest request) => Store[list].Where(r => (string)r["order_id"] == request.Values["id"]);

        private JObject Variant(long id) => Store["products"].SelectMany(p => p["variants"].Cast<JObject>()).FirstOrDefault(v => (long)v["id"] == id);

        /// <summary>The object a write sends under its name, e.g. {"customer": {...}}; an empty one when missing.</summary>
        private static JObject Sent(StandInRequest request, string name) => (JObject)(request.Json()?[name] ?? new JObject());

        private static StandInResponse Json(string key, JObject record, int status = 200) => StandInResponse.Json(new JObject { [key] = record }, status);

        private static StandInResponse NotFound() => StandInResponse.Json(new JObject { ["errors"] = "Not Found" }, 404);

        private static StandInResponse Invalid(string field, string message) => StandInResponse.Json(new JObject { ["errors"] = new JObject { [field] = new JArray(message) } }, 422);

        private static bool IsSet(JToken value) => value != null && value.Type != JTokenType.Null;

        private static DateTimeOffset? Date(JToken value) => !IsSet(value) ? (DateTimeOffset?)null : DateTimeOffset.Parse((string)value, CultureInfo.InvariantCulture);

        private static decimal Amount(JToken value) => !IsSet(value) ? 0 : decimal.Parse((string)value, CultureInfo.InvariantCulture);

        private static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        #endregion
    }
}
