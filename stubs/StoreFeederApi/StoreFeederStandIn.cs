// Stands in for the StoreFeeder REST API of one account, https://rest.storefeeder.com, for the calls
// the StoreFeeder connector makes: the password-grant token endpoint (username, password and API key
// as client_id), the lists of channels, order statuses, shipping methods and warehouses, the orders
// a page at a time with their filters, stock adjustments per stock location and order status
// overrides. It keeps what it is sent and seeded with, checks each batch as a model binder would
// (a 400 with ModelState keyed "[index].Field" when a record lacks a required value, and nothing
// applied), answers each record of a valid batch with its own success or error, and answers 401 to a
// request without a token it issued or with one that has expired.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace StoreFeederApi
{
    public class StoreFeederStandIn : StandInServer
    {
        public const string Host = "rest.storefeeder.com";

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string Username { get; }
        public string Password { get; }
        public string ApiKey { get; }

        /// <summary>How long a token issued by the token endpoint lasts.</summary>
        public int TokenLifetimeSeconds { get; set; } = 3600;

        public StoreFeederStandIn(string username, string password, string apiKey)
        {
            Username = username;
            Password = password;
            ApiKey = apiKey;

            Route("POST", "/token", Token);
            Route("GET", "/channels", r => StandInResponse.Json(new JArray(Store["channels"])));
            Route("GET", "/order-status", r => StandInResponse.Json(new JArray(Store["order_statuses"])));
            Route("GET", "/shipping-methods", r => StandInResponse.Json(new JArray(Store["shipping_methods"])));
            Route("GET", "/warehouses", r => StandInResponse.Json(new JArray(Store["warehouses"])));
            Route("GET", "/orders", Orders);
            Route("PUT", "/products/stocklocationinventory", AdjustStock);
            Route("PUT", "/orders/override-order-statuses", OverrideStatuses);
            Start(Host);
        }

        #region Seeding

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>A token that the API issued and that has since expired.</summary>
        public string ExpiredToken()
        {
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow.AddMinutes(-1);
            return token;
        }

        /// <summary>The time as the API writes it, e.g. 2024-03-01T10:15:30Z.</summary>
        public static string Date(DateTime utc) => utc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        /// <summary>The stock of the product with that SKU at the stock location with that reference (0 when none is kept).</summary>
        public int Stock(string sku, string locationReference)
        {
            var product = Store["products"].Single(p => (string)p["SKU"] == sku);
            var location = Store["stock_locations"].Single(l => (string)l["StockLocationReference"] == locationReference);
            return (int?)Store["stock"].FirstOrDefault(s => (long)s["ProductID"] == (long)product["ProductID"] && (long)s["StockLocationID"] == (long)location["StockLocationID"])?["Quantity"] ?? 0;
        }

        #endregion

        #region Authentication

        private StandInResponse Token(StandInRequest request)
        {
            var form = request.Text.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1].Replace('+', ' ') : ""));
            string Field(string name) => form.TryGetValue(name, out var value) ? value : null;
            if (Field("grant_type") != "password")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
            }
            if (Field("client_id") != ApiKey)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client" }, 400);
            }
            if (Field("username") != Username || Field("password") != Password)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." }, 400);
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds);
            return StandInResponse.Json(new JObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = TokenLifetimeSeconds });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/token")
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            lock (_tokens)
            {
                if (header.StartsWith("Bearer ") && _tokens.TryGetValue(header.Substring(7), out var expiry) && expiry > DateTime.UtcNow)
                {
                    return null;
                }
            }
            return StandInResponse.Json(new JObject { ["Message"] = "Authorization has been denied for this request." }, 401);
        }

        #endregion

        #region Orders

        private StandInResponse Orders(StandInRequest request)
        {
            var query = request.Query;
            if (!int.TryParse(query["PageSize"], out var pageSize) || pageSize < 1 || pageSize > 100 || !int.TryParse(query["Page"], out var page) || page < 1)
            {
                return StandInResponse.Json(new JObject { ["Message"] = "PageSize must be 1 to 100 and Page 1 or more." }, 400);
            }
            IEnumerable<JObject> orders = Store["orders"];
            if (query["Downloaded"] == "true")
            {
                orders = orders.Where(o => (bool?)o["Downloaded"] == true);
            }
            foreach (var filter in new[] { new[] { "ChannelID", "Channel", "ChannelID" }, new[] { "ShippingMethodID", "ShippingMethod", "ShippingMethodID" }, new[] { "WarehouseID", "Warehouse", "WarehouseID" } })
            {
                if (query[filter[0]] != null)
                {
                    orders = orders.Where(o => (string)o[filter[1]]?[filter[2]] == query[filter[0]]);
                }
            }
            if (query["ChannelOrderRef"] != null)
            {
                orders = orders.Where(o => (string)o["ChannelOrderRef"] == query["ChannelOrderRef"]);
            }
            if (query["OrderStatus"] != null)
            {
                var status = Store["order_statuses"].FirstOrDefault(s => (string)s["OrderStatusID"] == query["OrderStatus"]);
                if (status == null)
                {
                    return StandInResponse.Json(new JObject { ["Message"] = $"The order status '{query["OrderStatus"]}' does not exist." }, 400);
                }
                orders = orders.Where(o => (string)o["OrderStatus"] == (string)status["OrderStatusName"]);
            }
            foreach (var filter in new[] { new[] { "OrderDateFrom", "OrderDate" }, new[] { "LastStatusChangeDateFrom", "LastStatusChangeDate" } })
            {
                if (query[filter[0]] != null)
                {
                    var from = ParseDate(query[filter[0]]);
                    orders = orders.Where(o => o[filter[1]] != null && ParseDate((string)o[filter[1]]) >= from);
                }
            }
            var list = orders.ToList();
            return StandInResponse.Json(new JObject
            {
                ["Data"] = new JArray(list.Skip((page - 1) * pageSize).Take(pageSize)),
                ["TotalItems"] = list.Count,
                ["TotalPages"] = (list.Count + pageSize - 1) / pageSize,
                ["PagingInfo"] = new JObject { ["PageSize"] = pageSize, ["Page"] = page }
            });
        }

        private StandInResponse OverrideStatuses(StandInRequest request)
        {
            var updates = (JArray)request.Json();
            var invalid = Invalid(updates, "OrderNumber", "OrderStatus");
            if (invalid != null)
            {
                return invalid;
            }
            var results = new JArray();
            foreach (JObject update in updates)
            {
                var order = Store["orders"].FirstOrDefault(o => (string)o["OrderNumber"] == (string)update["OrderNumber"]);
                var status = Store["order_statuses"].FirstOrDefault(s => (string)s["OrderStatusName"] == (string)update["OrderStatus"]);
                string error = order == null ? $"Order {update["OrderNumber"]} was not found." : status == null ? $"'{update["OrderStatus"]}' is not an order status." : null;
                if (error == null)
                {
                    order["OrderStatus"] = status["OrderStatusName"];
                    order["LastStatusChangeDate"] = Date(DateTime.UtcNow);
                }
                results.Add(new JObject { ["Success"] = error == null, ["Error"] = error });
            }
            return StandInResponse.Json(results);
        }

        #endregion

        #region Stock

        private StandInResponse AdjustStock(StandInRequest request)
        {
            var adjustments = (JArray)request.Json();
            var invalid = Invalid(adjustments, "StockLocationID", "AdjustmentType", "AdjustmentAmount", "ProductIDType");
            if (invalid != null)
            {
                return invalid;
            }
            var responses = new JArray();
            foreach (JObject adjustment in adjustments)
            {
                var error = Adjust(adjustment);
                responses.Add(new JObject { ["Success"] = error == null, ["Error"] = error, ["Adjustment"] = adjustment });
            }
            return StandInResponse.Json(new JObject
            {
                ["TotalItemsProcessed"] = responses.Count,
                ["Successful"] = responses.Count(r => (bool)r["Success"]),
                ["Failed"] = responses.Count(r => !(bool)r["Success"]),
                ["Responses"] = responses
            });
        }

        /// <summary>Applies one adjustment, or says why it cannot be.</summary>
        private string Adjust(JObject adjustment)
        {
            var productId = adjustment["ProductIDType"];
            var byField = (string)productId["IDType"] == "ID" ? "ProductID" : (string)productId["IDType"] == "SKU" ? "SKU" : null;
            if (byField == null)
            {
                return $"'{productId["IDType"]}' is not a product ID type.";
            }
            var product = Store["products"].FirstOrDefault(p => (string)p[byField] == (string)productId["Value"]);
            if (product == null)
            {
                return $"No product has the {byField} '{productId["Value"]}'.";
            }
            var locationId = adjustment["StockLocationID"];
            var locationField = (string)locationId["IDType"] == "StockLocationReference" ? "StockLocationReference" : "StockLocationID";
            var location = Store["stock_locations"].FirstOrDefault(l => (string)l[locationField] == (string)locationId["Value"]);
            if (location == null)
            {
                return $"No stock location has the {locationField} '{locationId["Value"]}'.";
            }
            var stock = Store["stock"].FirstOrDefault(s => (long)s["ProductID"] == (long)product["ProductID"] && (long)s["StockLocationID"] == (long)location["StockLocationID"]);
            var current = (int?)stock?["Quantity"] ?? 0;
            var amount = (int)adjustment["AdjustmentAmount"];
            var level = (string)adjustment["AdjustmentType"] == "RelativeAdjustment" ? current + amount : amount;
            if (level < 0)
            {
                return $"The stock of '{product["SKU"]}' cannot go below zero ({level}).";
            }
            if (stock == null)
            {
                Store["stock"].Add(stock = new JObject { ["ProductID"] = product["ProductID"], ["StockLocationID"] = location["StockLocationID"] });
            }
            stock["Quantity"] = level;
            return null;
        }

        #endregion

        /// <summary>A 400 naming each record of the batch that lacks a required field, or null when none does.</summary>
        private static StandInResponse Invalid(JArray records, params string[] required)
        {
            var modelState = new JObject();
            for (int i = 0; i < records.Count; i++)
            {
                foreach (var field in required.Where(f => records[i][f] == null || records[i][f].Type == JTokenType.Null))
                {
                    modelState[$"[{i}].{field}"] = new JArray($"The {field} field is required.");
                }
            }
            return modelState.Count == 0 ? null : StandInResponse.Json(new JObject { ["Message"] = "The request is invalid.", ["ModelState"] = modelState }, 400);
        }

        private static DateTime ParseDate(string value) => DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
    }
}
