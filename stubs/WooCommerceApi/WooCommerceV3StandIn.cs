// Stands in for a WordPress site running WooCommerce, for what the WooCommerce V3 connector calls:
// the REST API discovery (the Link header of the site and the namespace list of /wp-json/) and the
// WooCommerce REST API v3 (/wp-json/wc/v3/) for products, their stock and their variations, found
// by sku, created and updated. It keeps what it is sent and answers from that store, as JSON
// records not wrapped in a root, a list with the X-WP-Total and X-WP-TotalPages headers. A request
// to wc/v3 without the user's application password (HTTP Basic) is answered 401.
using System;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace WooCommerceApi
{
    public class WooCommerceV3StandIn : StandInServer
    {
        private const string Api = "/wp-json/wc/v3/";

        public string Username { get; }
        public string ApplicationPassword { get; }

        public WooCommerceV3StandIn(string username, string applicationPassword)
        {
            Username = username;
            ApplicationPassword = applicationPassword;
            Route("HEAD", "/", Discovery);
            Route("GET", "/wp-json/", r => StandInResponse.Json(new JObject { ["name"] = "Stand-in shop", ["namespaces"] = new JArray("oembed/1.0", "wp/v2", "wc/v3") }));
            Route("GET", Api + "products", r => List(r, Store["products"]));
            Route("POST", Api + "products", r => Save(null, "products", Sent(r)));
            Route("PUT", Api + "products/{id}", r => Save(Find("products", r.Values["id"]), null, Sent(r)));
            Route("GET", Api + "products/{id}/variations", r => Find("products", r.Values["id"]) == null ? Missing() : List(r, Store["variations"].Where(v => (string)v["parent_id"] == r.Values["id"])));
            Route("POST", Api + "products/{id}/variations", r => AddVariation(r));
            Route("PUT", Api + "products/{id}/variations/{variation}", r => Save(Store["variations"].FirstOrDefault(v => (string)v["id"] == r.Values["variation"] && (string)v["parent_id"] == r.Values["id"]), null, Sent(r)));
            Start();
        }

        private StandInResponse Discovery(StandInRequest request)
        {
            var response = new StandInResponse();
            response.Headers["Link"] = $"<{Url}wp-json/>; rel=\"https://api.w.org/\"";
            return response;
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + ApplicationPassword));
            if (!request.Path.StartsWith(Api) || request.Headers["Authorization"] == expected) return null;
            return Error(401, "incorrect_password", "The provided password is an invalid application password.");
        }

        private JObject Find(string list, string id) => Store[list].FirstOrDefault(r => (string)r["id"] == id);

        private static JObject Sent(StandInRequest request)
        {
            var record = (JObject)request.Json();
            foreach (var name in new[] { "id", "date_created", "date_created_gmt", "date_modified", "date_modified_gmt", "variations" }) record.Remove(name);
            return record;
        }

        /// <summary>The records of the list (per_page a page, 10 by default), those of one sku when sku is given.</summary>
        private static StandInResponse List(StandInRequest request, System.Collections.Generic.IEnumerable<JObject> records)
        {
            var found = records.Where(r => request.Query["sku"] == null || (string)r["sku"] == request.Query["sku"]).ToList();
            var perPage = int.TryParse(request.Query["per_page"], out var n) ? n : 10;
            var page = int.TryParse(request.Query["page"], out var p) ? p : 1;
            var response = StandInResponse.Json(new JArray(found.Skip((page - 1) * perPage).Take(perPage)));
            response.Headers["X-WP-Total"] = found.Count.ToString();
            response.Headers["X-WP-TotalPages"] = ((found.Count + perPage - 1) / perPage).ToString();
            return response;
        }

        private StandInResponse AddVariation(StandInRequest request)
        {
            var product = Find("products", request.Values["id"]);
            if (product == null) return Missing();
            var sent = Sent(request);
            sent["parent_id"] = product["id"];
            var response = Save(null, "variations", sent);
            product["variations"] = new JArray(Store["variations"].Where(v => (string)v["parent_id"] == (string)product["id"]).Select(v => v["id"]));
            return response;
        }

        /// <summary>
        /// Sets what was sent on the record, or on a new record of the list given when there is
        /// none, and stamps its dates (the site's time zone is UTC). A record whose stock is
        /// managed is in stock while its quantity is above 0. A sku another record has is refused.
        /// </summary>
        private StandInResponse Save(JObject record, string newIn, JObject changes)
        {
            if (record == null && newIn == null) return Missing();
            var sku = (string)changes["sku"];
            if (!string.IsNullOrEmpty(sku) && Store["products"].Concat(Store["variations"]).Any(r => r != record && (string)r["sku"] == sku))
            {
                return Error(400, "product_invalid_sku", "Invalid or duplicated SKU.");
            }
            var status = record == null ? 201 : 200;
            record = record ?? Store.Add(newIn, new JObject());
            Store.Update(record, changes);
            record.Remove("updated_at");
            record.Remove("created_at");
            var now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
            record["date_created"] = record["date_created_gmt"] = record["date_created_gmt"] ?? now;
            record["date_modified"] = record["date_modified_gmt"] = now;
            record["type"] = record["type"] ?? (record["parent_id"] == null ? "simple" : "variation");
            if ((bool?)record["manage_stock"] == true) record["stock_status"] = (long?)record["stock_quantity"] > 0 ? "instock" : "outofstock";
            return StandInResponse.Json(record, status);
        }

        private static StandInResponse Missing() => Error(404, "woocommerce_rest_product_invalid_id", "Invalid ID.");

        private static StandInResponse Error(int status, string code, string message)
        {
            return StandInResponse.Json(new JObject { ["code"] = code, ["message"] = message, ["data"] = new JObject { ["status"] = status } }, status);
        }
    }
}
