// Stands in for the B2B Wave REST API of one shop, served at <Url>api/ (the connection's URL setting),
// for the calls the B2B Wave connector makes: each resource (vat_groups, products, customers ...) is
// a list that GET {resource}.json answers, filtered by "<field>_eq", "_cont", "_gteq" and "_in[]"
// query parameters (customers and orders each under their root name); POST {resource}.json adds the
// record sent (unwrapped from its root name) and PATCH {resource}/{id}.json changes it. It also
// finds a customer by email, sets a product's quantities, and changes an order's status or shipping
// tracking. A request without the shop's app code and API token (basic sign-in) is refused with a
// 401 and the API's error body.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace B2BWaveApi
{
    public class B2BWaveStandIn : StandInServer
    {
        public string AppCode { get; }
        public string ApiToken { get; }

        /// <summary>The URL a connection is given, ending with /api/.</summary>
        public string ApiUrl => Url + "api/";

        public B2BWaveStandIn(string appCode, string apiToken)
        {
            AppCode = appCode;
            ApiToken = apiToken;

            Route("GET", "/api/customers/by_email.json", CustomerByEmail);
            Route("POST", "/api/products/update_quantity", UpdateQuantity);
            Route("PATCH", "/api/orders/{id}/change_status.json", ChangeStatus);
            Route("PATCH", "/api/orders/{id}/set_shipping_tracking.json", SetShippingTracking);
            Route("GET", "/api/{resource}.json", List);
            Route("GET", "/api/{resource}", List);
            Route("POST", "/api/{resource}.json", Add);
            Route("POST", "/api/{resource}", Add);
            Route("PATCH", "/api/{resource}/{id}.json", Change);
            Route("PATCH", "/api/{resource}/{id}", Change);
            Start();
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(AppCode + ":" + ApiToken));
            if (request.Headers["Authorization"] == expected) return null;
            return StandInResponse.Json(new JObject { ["status"] = "401", ["error"] = "Unauthorized" }, 401);
        }

        /// <summary>The resources whose lists give each record under its root name.</summary>
        private static readonly Dictionary<string, string> Roots = new Dictionary<string, string> { ["customers"] = "customer", ["orders"] = "order" };

        private StandInResponse List(StandInRequest request)
        {
            var resource = request.Values["resource"];
            var records = Store[resource].AsEnumerable();
            foreach (string key in request.Query.AllKeys.Where(k => k != null))
            {
                var filter = Regex.Match(key, @"^(\w+?)_(eq|cont|gteq|in)(\[\])?$");
                if (!filter.Success) continue;
                var field = filter.Groups[1].Value;
                var op = filter.Groups[2].Value;
                var values = request.Query.GetValues(key);
                records = records.Where(r => Matches((string)r[field], op, values));
            }
            return StandInResponse.Json(new JArray(records.Select(r => Roots.ContainsKey(resource) ? new JObject { [Roots[resource]] = r } : r)));
        }

        private static bool Matches(string value, string op, string[] values)
        {
            switch (op)
            {
                case "eq": return string.Equals(value, values[0], StringComparison.OrdinalIgnoreCase);
                case "cont": return value != null && value.IndexOf(values[0], StringComparison.OrdinalIgnoreCase) >= 0;
                case "gteq": return value != null && string.CompareOrdinal(value, values[0]) >= 0;
                default: return values.Contains(value);
            }
        }

        private StandInResponse CustomerByEmail(StandInRequest request)
        {
            var customer = Store["customers"].FirstOrDefault(c => string.Equals((string)c["email"], request.Query["email"], StringComparison.OrdinalIgnoreCase));
            return customer == null ? StandInResponse.Json(JValue.CreateNull(), 404) : StandInResponse.Json(customer);
        }

        private JObject Find(string resource, string id) => Store[resource].FirstOrDefault(r => (string)r["id"] == id);

        private static StandInResponse NotFound() => StandInResponse.Json(new JObject { ["status"] = "404", ["error"] = "Not found" }, 404);

        private static StandInResponse Unprocessable(string error) => StandInResponse.Json(new JObject { ["status"] = "422", ["error"] = error }, 422);

        /// <summary>Sets the quantity of each warehouse given, and the product's total.</summary>
        private StandInResponse UpdateQuantity(StandInRequest request)
        {
            var body = (JObject)request.Json();
            var product = Find("products", (string)body["id"]);
            if (product == null) return NotFound();
            var given = body["product"]?["quantities"] as JArray;
            if (given == null || given.Count == 0) return Unprocessable("No quantities given");
            var quantities = product["quantities"] as JArray ?? new JArray();
            foreach (JObject quantity in given)
            {
                var warehouse = (string)quantity["warehouse_id"] ?? (string)quantity["warehouse_code"];
                quantities.Where(q => (string)q["warehouse_id"] == warehouse || (string)q["warehouse_code"] == warehouse).ToList().ForEach(q => q.Remove());
                quantities.Add(quantity.DeepClone());
            }
            Store.Update(product, new JObject
            {
                ["quantities"] = quantities,
                ["quantity"] = quantities.Sum(q => decimal.Parse((string)q["quantity"], System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture)
            });
            return StandInResponse.Json(product);
        }

        private StandInResponse ChangeStatus(StandInRequest request)
        {
            var order = Find("orders", request.Values["id"]);
            if (order == null) return NotFound();
            var status = Find("status_orders", (string)request.Json()?["status_order_id"]);
            if (status == null) return Unprocessable("Unknown order status");
            Store.Update(order, new JObject { ["status_order_id"] = status["id"], ["status_order_name"] = status["name"] });
            return StandInResponse.Json(new JObject { ["message"] = $"Order {order["id"]} status changed to {status["name"]}" });
        }

        private StandInResponse SetShippingTracking(StandInRequest request)
        {
            var order = Find("orders", request.Values["id"]);
            if (order == null) return NotFound();
            var changes = (JObject)request.Json();
            if (string.IsNullOrEmpty((string)changes["shipping_tracking"])) return Unprocessable("Shipping tracking is required");
            Store.Update(order, changes);
            return StandInResponse.Json(new JObject { ["message"] = $"Order {order["id"]} shipping tracking set to {changes["shipping_tracking"]}" });
        }

        private static JObject Body(StandInRequest request)
        {
            var body = (JObject)request.Json();
            // A body sent under its root name, e.g. {"product": {...}}, is unwrapped.
            return body.Count == 1 && body.First is JProperty p && p.Value is JObject inner ? inner : body;
        }

        private StandInResponse Add(StandInRequest request)
        {
            var record = Body(request);
            if (record.Properties().All(p => p.Value.Type == JTokenType.Null || p.Value.Type == JTokenType.Object))
                return StandInResponse.Json(new JObject { ["status"] = "422", ["error"] = "The record is empty" }, 422);
            record["id"] = Store.NextId().ToString();
            Store.Add(request.Values["resource"], record);
            return StandInResponse.Json(record, 201);
        }

        private StandInResponse Change(StandInRequest request)
        {
            var record = Find(request.Values["resource"], request.Values["id"]);
            if (record == null) return NotFound();
            Store.Update(record, Body(request));
            return StandInResponse.Json(record);
        }
    }
}
