// Stands in for the Mano Mano partner API of one seller contract, https://partnersapi.manomano.com,
// for the calls the Mano Mano connector makes: the offers of the contract a page at a time, the
// orders a page at a time with their status, carrier, reference and date filters, the PATCH of
// offer prices and stock, and accepting or refusing orders. It keeps what it is sent and seeded with,
// answers 400 to an unknown SKU or order reference (and applies nothing of that body), and answers
// 401 to a request without the API key it was given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ManoManoApi
{
    public class ManoManoStandIn : StandInServer
    {
        public const string Host = "partnersapi.manomano.com";

        public string ApiKey { get; }
        public long SellerContractId { get; }

        public ManoManoStandIn(string apiKey, long sellerContractId)
        {
            ApiKey = apiKey;
            SellerContractId = sellerContractId;

            Route("GET", "/api/v1/offer-information/offers", r => OfContract(r) ?? Page(r, Store["offers"]));
            Route("PATCH", "/api/v2/offer-information/offers", PatchOffers);
            Route("GET", "/orders/v1/orders", Orders);
            Route("POST", "/orders/v1/accept-orders", r => SetStatus(r, "PREPARATION"));
            Route("POST", "/orders/v1/refuse-orders", r => SetStatus(r, "REFUSED"));
            Start(Host);
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>The time as the API writes it, e.g. 2024-03-01T10:15:30Z.</summary>
        public static string Date(DateTime utc) => utc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Headers["x-api-key"] == ApiKey)
            {
                return null;
            }
            return StandInResponse.Json(new JObject { ["error"] = "Invalid API key." }, 401);
        }

        private StandInResponse BadRequest(string message) => StandInResponse.Json(new JObject { ["error"] = message }, 400);

        /// <summary>One page of the records, with the total and a link to the next page while there is one.</summary>
        private StandInResponse OfContract(StandInRequest request) =>
            request.Query["seller_contract_id"] == SellerContractId.ToString(CultureInfo.InvariantCulture) ? null : BadRequest("Unknown seller_contract_id.");

        private StandInResponse Page(StandInRequest request, IEnumerable<JObject> records)
        {
            int limit = int.TryParse(request.Query["limit"], out var l) && l > 0 ? l : 50;
            int page = int.TryParse(request.Query["page"], out var p) && p > 0 ? p : 1;
            var list = records.ToList();
            var pagination = new JObject { ["items"] = list.Count, ["page"] = page, ["limit"] = limit, ["links"] = new JObject() };
            if (page * limit < list.Count)
            {
                var query = System.Web.HttpUtility.ParseQueryString("");
                foreach (string key in request.Query.AllKeys) query[key] = request.Query[key];
                query["page"] = (page + 1).ToString(CultureInfo.InvariantCulture);
                pagination["links"]["next"] = request.Path.TrimStart('/') + "?" + query;
            }
            return StandInResponse.Json(new JObject { ["content"] = new JArray(list.Skip((page - 1) * limit).Take(limit)), ["pagination"] = pagination });
        }

        private StandInResponse Orders(StandInRequest request)
        {
            var query = request.Query;
            IEnumerable<JObject> orders = Store["orders"];
            foreach (var filter in new[] { "status", "carrier", "order_reference" })
            {
                if (query[filter] != null)
                {
                    orders = orders.Where(o => (string)o[filter] == query[filter]);
                }
            }
            foreach (var filter in new[] { "created_at", "status_updated_at" })
            {
                if (query[filter + "_start"] != null)
                {
                    var start = When(query[filter + "_start"]);
                    var name = filter;
                    orders = orders.Where(o => When((string)o[name]) >= start);
                }
            }
            return Page(request, orders);
        }

        private static DateTime When(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

        private StandInResponse PatchOffers(StandInRequest request)
        {
            var body = request.Json();
            var changes = new List<Tuple<JObject, JObject>>();
            foreach (var offer in body["content"] ?? new JArray())
            {
                if ((long?)offer["seller_contract_id"] != SellerContractId)
                {
                    return BadRequest("Unknown seller_contract_id.");
                }
                foreach (var product in offer["products"] ?? new JArray())
                {
                    var stored = Store["offers"].FirstOrDefault(o => (string)o["sku"] == (string)product["sku"]);
                    if (stored == null)
                    {
                        return BadRequest($"No offer with the SKU '{product["sku"]}'.");
                    }
                    var change = new JObject();
                    if ((product["price"] as JObject)?["price_vat_included"] is JValue price && price.Type != JTokenType.Null) change["price"] = price;
                    if ((product["stock"] as JObject)?["quantity"] is JValue quantity && quantity.Type != JTokenType.Null) change["stock"] = quantity;
                    changes.Add(Tuple.Create(stored, change));
                }
            }
            foreach (var change in changes)
            {
                Store.Update(change.Item1, change.Item2);
            }
            return StandInResponse.Json(new JObject { ["content"] = new JArray(changes.Select(c => c.Item1)) });
        }

        private StandInResponse SetStatus(StandInRequest request, string status)
        {
            var orders = new List<JObject>();
            foreach (var item in request.Json() as JArray ?? new JArray())
            {
                var order = Store["orders"].FirstOrDefault(o => (string)o["order_reference"] == (string)item["order_reference"]);
                if (order == null)
                {
                    return BadRequest($"No order with the reference '{item["order_reference"]}'.");
                }
                if ((string)order["status"] != "PENDING")
                {
                    return BadRequest($"The order '{item["order_reference"]}' is not pending.");
                }
                orders.Add(order);
            }
            foreach (var order in orders)
            {
                Store.Update(order, new JObject { ["status"] = status, ["status_updated_at"] = JsonStore.Now() });
            }
            return StandInResponse.Json(new JObject { ["content"] = new JArray(orders) });
        }
    }
}
