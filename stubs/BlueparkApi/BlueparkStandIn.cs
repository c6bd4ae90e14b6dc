// Stands in for the Bluepark shop API (…/api/v1/) of one shop, for the calls the Bluepark connector
// makes: the order count, orders and products listed a page at a time (limit, page; the totals in
// the X-Resource-Count and X-Resource-Pages headers) and filtered by id, ids, order number, status,
// custom status, SKU(s), active, discontinued and modified since; products created (POST) and
// updated (PUT) and orders updated (PUT), each sent as a list, answered with the counts created,
// updated and unchanged. It keeps what it is sent and answers reads from it: an order's status and
// custom status are set by id or name from the statuses the shop has, payments taken and refunded
// add to its totals, and every change sets the record's modified time (the shop's own clock). A
// request without the shop's username and API key (HTTP basic) is refused (401); records it cannot
// take are answered 400 with {"error":{"message":...}} and nothing of the request is kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace BlueparkApi
{
    public class BlueparkStandIn : StandInServer
    {
        private const string Base = "/api/v1/";
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss";
        private static readonly string[] Prices = { "selling_price", "list_price", "cost_price" };

        public string Username { get; }
        public string ApiKey { get; }

        /// <summary>The connection's URL for this shop.</summary>
        public string ShopUrl => Url + "api/v1";

        public BlueparkStandIn(string username, string apiKey)
        {
            Username = username;
            ApiKey = apiKey;
            Reset();

            Route("GET", Base + "orders/count", r => StandInResponse.Json(new JObject { ["count"] = Store["orders"].Count }));
            Route("GET", Base + "orders", r => List(r, Store["orders"].Where(o => OrderFilter(o, r))));
            Route("PUT", Base + "orders", r => Save(r, "orders", UpdateOrder));
            Route("GET", Base + "products", r => List(r, Store["products"].Where(p => ProductFilter(p, r))));
            Route("POST", Base + "products", r => Save(r, "products", CreateProduct));
            Route("PUT", Base + "products", r => Save(r, "products", UpdateProduct));

            Start();
        }

        #region Seeding

        /// <summary>Empties the shop, leaving the Pending status every shop has, and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            Store["statuses"].Add(new JObject { ["id"] = "1", ["name"] = "Pending" });
        }

        /// <summary>Adds an order status (or a custom one) as the shop's admin does.</summary>
        public JObject AddStatus(string name, bool custom = false) => Add(custom ? "custom_statuses" : "statuses", new JObject { ["name"] = name });

        /// <summary>Adds an order as the shop's checkout does; its modified time is now unless given.</summary>
        public JObject AddOrder(JObject order) => Add("orders", order);

        public JObject AddProduct(JObject product) => Add("products", product);

        private JObject Add(string list, JObject record)
        {
            record["id"] = Store.NextId().ToString(CultureInfo.InvariantCulture);
            record["href"] = $"{ShopUrl}/{list}/{record["id"]}";
            if (list != "statuses" && list != "custom_statuses" && record["modified"] == null) record["modified"] = Now();
            Store[list].Add(record);
            return record;
        }

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + ApiKey));
            return request.Headers["Authorization"] == expected ? null : Error(401, "The username or API key is not valid.");
        }

        #region Reads

        private static StandInResponse List(StandInRequest request, IEnumerable<JObject> records)
        {
            var all = records.ToList();
            var limit = int.TryParse(request.Query["limit"], out var l) && l > 0 ? Math.Min(l, 100) : 100;
            var page = int.TryParse(request.Query["page"], out var p) && p > 0 ? p : 1;
            var response = StandInResponse.Json(new JArray(all.Skip((page - 1) * limit).Take(limit)));
            response.Headers["X-Resource-Count"] = all.Count.ToString(CultureInfo.InvariantCulture);
            response.Headers["X-Resource-Pages"] = ((all.Count + limit - 1) / limit).ToString(CultureInfo.InvariantCulture);
            return response;
        }

        private static bool OrderFilter(JObject order, StandInRequest request)
        {
            return Is(order, "id", request.Query["id"])
                && In(order, "id", request.Query["ids"])
                && Is(order, "order_number", request.Query["order_number"])
                && Is(order["status"] as JObject, "id", request.Query["status_id"])
                && Is(order["custom_status"] as JObject, "id", request.Query["custom_status_id"])
                && ModifiedSince(order, request.Query["modified_since"]);
        }

        private static bool ProductFilter(JObject product, StandInRequest request)
        {
            return Is(product, "id", request.Query["id"])
                && Is(product, "sku", request.Query["sku"])
                && In(product, "sku", request.Query["skus"])
                && Is(product, "active", request.Query["active"])
                && Is(product, "discontinued", request.Query["discontinued"])
                && ModifiedSince(product, request.Query["modified_since"]);
        }

        /// <summary>True when no value is asked for, or the field holds it (true/false as the query writes them).</summary>
        private static bool Is(JObject record, string field, string value)
        {
            if (value == null) return true;
            var token = record?[field];
            if (token == null || token.Type == JTokenType.Null) return false;
            return token.Type == JTokenType.Boolean ? ((bool)token ? "true" : "false") == value : (string)token == value;
        }

        private static bool In(JObject record, string field, string values)
        {
            return values == null || values.Split(',').Select(v => v.Trim()).Contains((string)record[field]);
        }

        private static bool ModifiedSince(JObject record, string value)
        {
            if (value == null) return true;
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var since))
            {
                throw new FormatException($"'{value}' is not a date.");
            }
            return record["modified"] != null && Date(record["modified"]) >= since;
        }

        #endregion

        #region Writes

        /// <summary>Checks and applies each record of the list sent; one that cannot be taken refuses the whole request.</summary>
        private StandInResponse Save(StandInRequest request, string list, Func<JObject, bool, bool?> save)
        {
            if (!(request.Json() is JArray records) || records.Any(r => !(r is JObject)))
            {
                return Error(400, $"The request body must be a list of {list}.");
            }
            lock (Store)
            {
                try
                {
                    foreach (JObject record in records) save(record, false);
                }
                catch (InvalidOperationException ex)
                {
                    return Error(400, ex.Message);
                }
                var results = records.Cast<JObject>().Select(r => save(r, true)).ToList();
                return StandInResponse.Json(new JObject
                {
                    ["created"] = results.Count(r => r == null),
                    ["updated"] = results.Count(r => r == true),
                    ["unchanged"] = results.Count(r => r == false)
                });
            }
        }

        /// <summary>Null when created (apply only).</summary>
        private bool? CreateProduct(JObject product, bool apply)
        {
            if (string.IsNullOrEmpty((string)product["sku"])) throw new InvalidOperationException("A product needs a sku.");
            if (string.IsNullOrEmpty((string)product["title"])) throw new InvalidOperationException("A product needs a title.");
            CheckProduct(product, null);
            if (apply)
            {
                var record = (JObject)product.DeepClone();
                record.Remove("id");
                Add("products", record);
            }
            return null;
        }

        private bool? UpdateProduct(JObject changes, bool apply)
        {
            var product = Find("products", changes);
            CheckProduct(changes, product);
            return apply ? Merge(product, changes, p => p.Name != "id") : (bool?)false;
        }

        private void CheckProduct(JObject product, JObject existing)
        {
            var sku = (string)product["sku"];
            if (sku != null && Store["products"].Any(p => p != existing && (string)p["sku"] == sku))
            {
                throw new InvalidOperationException($"A product with the sku '{sku}' already exists.");
            }
            foreach (var price in Prices.Where(p => product[p] != null && product[p].Type != JTokenType.Null && (double)product[p] < 0))
            {
                throw new InvalidOperationException($"The {price} of the product '{sku ?? (string)existing?["sku"]}' cannot be negative.");
            }
        }

        /// <summary>
        /// Sets the fields sent; the status and custom status by id or name from the shop's
        /// statuses; a payment taken (do_take_payment) or refunded (do_refund_payment) adds its
        /// amount to the totals. The other actions (processing, e-mails) only change what the
        /// shop sends out.
        /// </summary>
        private bool? UpdateOrder(JObject changes, bool apply)
        {
            var order = Find("orders", changes);
            var statuses = new Dictionary<string, JObject>
            {
                ["status"] = Status("statuses", changes["status"] as JObject),
                ["custom_status"] = Status("custom_statuses", changes["custom_status"] as JObject)
            };
            var taken = (double?)changes["payment_taken"] ?? (double?)order["payment_taken"] ?? 0;
            var refunded = (double?)changes["payment_refunded"] ?? (double?)order["payment_refunded"] ?? 0;
            if ((bool?)changes["do_take_payment"] == true)
            {
                var amount = (double?)changes["do_take_amount"] ?? 0;
                if (amount <= 0) throw new InvalidOperationException($"The payment to take for the order '{order["order_number"]}' must be more than 0.");
                taken += amount;
            }
            if ((bool?)changes["do_refund_payment"] == true)
            {
                var amount = (double?)changes["do_refund_amount"] ?? 0;
                if (amount <= 0 || refunded + amount > taken) throw new InvalidOperationException($"The refund of {amount} for the order '{order["order_number"]}' is more than the payment taken.");
                refunded += amount;
            }
            if (!apply) return false;

            var fields = (JObject)changes.DeepClone();
            foreach (var status in statuses.Where(s => s.Value != null)) fields[status.Key] = status.Value.DeepClone();
            if ((bool?)changes["do_take_payment"] == true) fields["payment_taken"] = taken;
            if ((bool?)changes["do_refund_payment"] == true) fields["payment_refunded"] = refunded;
            return Merge(order, fields, p => p.Name != "id" && !p.Name.StartsWith("do_"));
        }

        private JObject Status(string list, JObject status)
        {
            if (status == null) return null;
            var id = (string)status["id"];
            var name = (string)status["name"];
            var found = Store[list].FirstOrDefault(s => !string.IsNullOrEmpty(id) ? (string)s["id"] == id : string.Equals((string)s["name"], name, StringComparison.OrdinalIgnoreCase));
            return found ?? throw new InvalidOperationException($"The order status '{(string.IsNullOrEmpty(id) ? name : id)}' does not exist.");
        }

        private JObject Find(string list, JObject changes)
        {
            var id = (string)changes["id"];
            return Store[list].FirstOrDefault(r => (string)r["id"] == id) ?? throw new InvalidOperationException($"No record of {list} has the id '{id}'.");
        }

        /// <summary>True when a field changed, which also sets the modified time.</summary>
        private static bool Merge(JObject record, JObject changes, Func<JProperty, bool> take)
        {
            var before = record.DeepClone();
            foreach (var property in changes.Properties().Where(take))
            {
                record[property.Name] = property.Value.DeepClone();
            }
            if (JToken.DeepEquals(before, record)) return false;
            record["modified"] = Now();
            return true;
        }

        #endregion

        private static string Now() => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);

        private static DateTime Date(JToken value) => value.Type == JTokenType.Date ? (DateTime)value : DateTime.Parse((string)value, CultureInfo.InvariantCulture);

        private static StandInResponse Error(int status, string message) => StandInResponse.Json(new JObject { ["error"] = new JObject { ["message"] = message } }, status);
    }
}
