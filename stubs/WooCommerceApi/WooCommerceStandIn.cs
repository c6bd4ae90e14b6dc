// Stands in for the WooCommerce REST API v2 (/wc-api/v2/) of one store, for the endpoints the
// WooCommerce connector calls: orders, products (with their stock) and customers, listed a page at
// a time with the X-WC-Total and X-WC-TotalPages headers, read one by one, created and updated,
// and the order count. It keeps what it is sent and answers from that store, each record wrapped
// in its singular name ({"order":{...}}) and each list in its plural ({"orders":[...]}). A request
// without the consumer key and secret it was started with is answered 401.
using System;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace WooCommerceApi
{
    public class WooCommerceStandIn : StandInServer
    {
        private const string Api = "/wc-api/v2/";

        public string ConsumerKey { get; }
        public string ConsumerSecret { get; }

        /// <summary>The connection's Endpoint setting for this store.</summary>
        public string Endpoint => Url + "wc-api/v2/";

        public WooCommerceStandIn(string consumerKey, string consumerSecret)
        {
            ConsumerKey = consumerKey;
            ConsumerSecret = consumerSecret;
            Route("GET", Api + "orders/count", r => StandInResponse.Json(new JObject { ["count"] = Store["orders"].Count }));
            Route("GET", Api + "{resource}", List);
            Route("GET", Api + "{resource}/{id}", r => One(r, Find(r), 200));
            Route("POST", Api + "{resource}", Create);
            Route("PUT", Api + "{resource}/{id}", r => One(r, Find(r) is JObject found ? Store.Update(found, Sent(r)) : null, 200));
            Start();
        }

        /// <summary>
        /// The key and secret come as query parameters. PHP takes the last of a repeated parameter,
        /// and HttpListener joins repeats with commas, so the last part counts.
        /// </summary>
        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (Last(request, "consumer_key") == ConsumerKey && Last(request, "consumer_secret") == ConsumerSecret) return null;
            return Error(401, "woocommerce_api_authentication_error", "Consumer Key is invalid");
        }

        private static string Last(StandInRequest request, string name) => request.Query[name]?.Split(',').Last();

        private static string Singular(StandInRequest request) => request.Values["resource"].TrimEnd('s');

        private JObject Find(StandInRequest request) => long.TryParse(request.Values["id"], out var id) ? Store.Find(request.Values["resource"], id) : null;

        /// <summary>The record sent, wrapped in its singular name, without the fields the server sets.</summary>
        private static JObject Sent(StandInRequest request)
        {
            var record = (JObject)request.Json()[Singular(request)];
            foreach (var name in new[] { "id", "created_at", "updated_at" }) record.Remove(name);
            return record;
        }

        private StandInResponse List(StandInRequest request)
        {
            var name = request.Values["resource"];
            var records = Store[name].Where(r => Since(r, "updated_at", request.Query["filter[updated_at_min]"]) && Since(r, "created_at", request.Query["filter[created_at_min]"])).ToList();
            var limit = int.TryParse(request.Query["filter[limit]"], out var l) ? l : 10;
            var page = int.TryParse(request.Query["page"], out var p) ? p : 1;
            var response = StandInResponse.Json(new JObject { [name] = new JArray(records.Skip((page - 1) * limit).Take(limit).Select(r => Answer(request, r))) });
            response.Headers["X-WC-Total"] = records.Count.ToString();
            response.Headers["X-WC-TotalPages"] = ((records.Count + limit - 1) / limit).ToString();
            return response;
        }

        private static bool Since(JObject record, string field, string min)
        {
            return min == null || DateTime.Parse((string)record[field], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) >= DateTime.Parse(min, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
        }

        /// <summary>Products need a title and customers an email; an order starts pending, numbered by its id.</summary>
        private StandInResponse Create(StandInRequest request)
        {
            var singular = Singular(request);
            var record = Sent(request);
            var required = singular == "product" ? "title" : singular == "customer" ? "email" : null;
            if (required != null && string.IsNullOrEmpty((string)record[required]))
            {
                return Error(400, $"woocommerce_api_missing_{singular}_{required}", $"Missing parameter {required}");
            }
            Store.Add(request.Values["resource"], record);
            if (singular == "order")
            {
                record["status"] = record["status"] ?? "pending";
                record["order_number"] = record["id"].ToString();
            }
            return One(request, record, 201);
        }

        private StandInResponse One(StandInRequest request, JObject record, int status)
        {
            var singular = Singular(request);
            return record == null
                ? Error(404, $"woocommerce_api_invalid_{singular}_id", $"Invalid {singular} ID")
                : StandInResponse.Json(new JObject { [singular] = Answer(request, record) }, status);
        }

        /// <summary>A copy of the record, with its meta only when filter[meta] asks for it.</summary>
        private static JObject Answer(StandInRequest request, JObject record)
        {
            var answer = (JObject)record.DeepClone();
            if (request.Query["filter[meta]"] != "true") answer.Remove(Singular(request) + "_meta");
            return answer;
        }

        private static StandInResponse Error(int status, string code, string message)
        {
            return StandInResponse.Json(new JObject { ["errors"] = new JArray(new JObject { ["code"] = code, ["message"] = message }) }, status);
        }
    }
}
