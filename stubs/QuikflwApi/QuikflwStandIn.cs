// Stands in for the Quikflw (Zigaflow) API v1 of one account, https://api.quikflw.com/v1/, for the
// calls the Zigaflow connector makes: the tax code, account code, price list and quotation status
// lists, products found by product code, created (POST) and updated by id (PUT), quotations a page
// at a time (skip/top) filtered by creation or update time and by status ids, and clients and
// contacts by id. It keeps what it is sent, answers reads from it, refuses a product without a
// product code, with a code already used or naming tax codes, account codes or price lists it does
// not hold (400 with an error type and message), and answers 401 to a request whose Basic
// authorization is not its API key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace QuikflwApi
{
    public class QuikflwStandIn : StandInServer
    {
        public const string Host = "api.quikflw.com";

        public string ApiKey { get; }

        public QuikflwStandIn(string apiKey)
        {
            ApiKey = apiKey;

            foreach (var list in new[] { "taxcodes", "accountcodes", "pricelist", "quotationstatuses" })
            {
                Route("GET", "/v1/" + list, r => List(Store[list]));
            }
            Route("GET", "/v1/products", r => List(Store["products"].Where(p => r.Query["productCode"] == null || (string)p["product_code"] == r.Query["productCode"])));
            Route("POST", "/v1/products", r => SaveProduct(r, null));
            Route("PUT", "/v1/products", r => SaveProduct(r, Store["products"].FirstOrDefault(p => (string)p["id"] == (string)r.Json()["id"])));
            Route("GET", "/v1/quotations", Quotations);
            Route("GET", "/v1/clients/{id}", r => ById("clients", r));
            Route("GET", "/v1/contacts/{id}", r => ById("contacts", r));
            Start(Host);
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Adds a record under a new id given as text, as the API gives ids.</summary>
        public JObject Add(string list, JObject record)
        {
            record["id"] = NextId();
            Store[list].Add(record);
            return record;
        }

        private string NextId() => Store.NextId().ToString(CultureInfo.InvariantCulture);

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(ApiKey));
            return request.Headers["Authorization"] == expected ? null : Error(401, "unauthorized", "The API key is not valid.");
        }

        private static StandInResponse List(IEnumerable<JObject> records)
        {
            var data = new JArray(records);
            return StandInResponse.Json(new JObject { ["data"] = data, ["total_count"] = data.Count });
        }

        private StandInResponse ById(string list, StandInRequest request)
        {
            var record = Store[list].FirstOrDefault(r => (string)r["id"] == request.Values["id"]);
            return record == null ? Error(404, "not_found", $"No record of {list} has the id '{request.Values["id"]}'.") : StandInResponse.Json(record);
        }

        private StandInResponse SaveProduct(StandInRequest request, JObject existing)
        {
            var product = (JObject)request.Json();
            var code = (string)product["product_code"];
            string error = null;
            if (request.Method == "PUT" && existing == null)
            {
                return Error(404, "not_found", $"No product has the id '{product["id"]}'.");
            }
            if (string.IsNullOrEmpty(code))
            {
                error = "The product code is required.";
            }
            else if (Store["products"].Any(p => p != existing && (string)p["product_code"] == code))
            {
                error = $"The product code '{code}' is already used.";
            }
            foreach (var reference in new[] { new[] { "sales_tax_code", "taxcodes" }, new[] { "purchases_tax_code", "taxcodes" }, new[] { "sales_account_code", "accountcodes" }, new[] { "purchases_account_code", "accountcodes" } })
            {
                var id = (string)product[reference[0]]?["id"];
                if (id != null && !Store[reference[1]].Any(r => (string)r["id"] == id))
                {
                    error = error ?? $"The {reference[0]} '{id}' does not exist.";
                }
            }
            foreach (var price in product["additional_prices"] ?? new JArray())
            {
                var id = (string)price["price_list"]?["id"];
                if (!Store["pricelist"].Any(l => (string)l["id"] == id))
                {
                    error = error ?? $"The price list '{id}' does not exist.";
                }
            }
            if (error != null)
            {
                return Error(400, "validation_error", error);
            }
            if (existing == null)
            {
                product["id"] = NextId();
                product["created"] = JsonStore.Now();
                Store["products"].Add(existing = product);
            }
            else
            {
                foreach (var property in product.Properties().Where(p => p.Name != "id"))
                {
                    existing[property.Name] = property.Value.DeepClone();
                }
            }
            existing["last_updated"] = JsonStore.Now();
            return StandInResponse.Json(existing);
        }

        private StandInResponse Quotations(StandInRequest request)
        {
            var query = request.Query;
            if (!int.TryParse(query["skip"], out var skip) || skip < 0 || !int.TryParse(query["top"], out var top) || top < 1)
            {
                return Error(400, "validation_error", "skip and top must be whole numbers, top 1 or more.");
            }
            IEnumerable<JObject> quotations = Store["quotations"];
            foreach (var filter in new[] { new[] { "createdFrom", "created" }, new[] { "lastUpdatedFrom", "last_updated" } })
            {
                if (query[filter[0]] != null)
                {
                    var from = DateTime.Parse(query[filter[0]], CultureInfo.InvariantCulture);
                    quotations = quotations.Where(q => DateTime.Parse((string)q[filter[1]], CultureInfo.InvariantCulture) >= from);
                }
            }
            var statuses = query.GetValues("statuses");
            if (statuses != null)
            {
                quotations = quotations.Where(q => statuses.Contains((string)q["status"]?["id"]));
            }
            var list = quotations.ToList();
            return StandInResponse.Json(new JObject { ["data"] = new JArray(list.Skip(skip).Take(top)), ["total_count"] = list.Count });
        }

        private static StandInResponse Error(int status, string type, string message) => StandInResponse.Json(new JObject { ["error"] = new JObject { ["type"] = type, ["message"] = message } }, status);
    }
}
