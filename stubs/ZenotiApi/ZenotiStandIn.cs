// Stands in for the Zenoti API of one account, https://api.zenoti.com, for the calls the Zenoti
// connector makes: the password-grant token endpoint (account name as clientid), the centers (all,
// or those with the catalog enabled), a center's sales report between two dates (by item type and
// invoice status) and a center's stock levels as of a date. It answers from what it is seeded with,
// refuses unknown centers and dates it cannot read with an error code and message, and answers 401
// to a request without a token it issued or with one that has expired. Every answer carries the
// rate limit headers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ZenotiApi
{
    public class ZenotiStandIn : StandInServer
    {
        public const string Host = "api.zenoti.com";

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string AccountName { get; }
        public string Username { get; }
        public string Password { get; }

        public ZenotiStandIn(string accountName, string username, string password)
        {
            AccountName = accountName;
            Username = username;
            Password = password;

            Route("POST", "/Token", Token);
            Route("GET", "/v1/centers", Centers);
            Route("GET", "/v1/sales/salesreport", SalesReport);
            Route("GET", "/v1/inventory/stock", Stock);
            Start(Host);
        }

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

        #region Authentication

        private StandInResponse Token(StandInRequest request)
        {
            var form = request.Text.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1].Replace('+', ' ') : ""));
            string Field(string name) => form.TryGetValue(name, out var value) ? value : null;
            if (Field("grant_type") != "password")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
            }
            if (Field("clientid") != AccountName || Field("username") != Username || Field("password") != Password)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "The account name, user name or password is incorrect." }, 400);
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow.AddHours(1);
            return StandInResponse.Json(new JObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 3600, ["AccountName"] = AccountName, ["UserName"] = Username });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/Token")
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            lock (_tokens)
            {
                if (header.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) && _tokens.TryGetValue(header.Substring(7), out var expiry) && expiry > DateTime.UtcNow)
                {
                    return null;
                }
            }
            return Error(401, 401, "Authorization has been denied for this request.");
        }

        protected override void Answering(StandInRequest request, StandInResponse response)
        {
            response.Headers["RateLimit-Remaining"] = "100";
            response.Headers["RateLimit-Reset"] = "60";
        }

        #endregion

        private StandInResponse Centers(StandInRequest request)
        {
            var centers = Store["centers"].Where(c => request.Query["catalog_enabled"] != "true" || (bool?)c["catalog_enabled"] == true);
            return StandInResponse.Json(new JObject { ["centers"] = new JArray(centers) });
        }

        private StandInResponse SalesReport(StandInRequest request)
        {
            var center = Center(request);
            if (center == null || !Date(request.Query["start_date"], out var start) || !Date(request.Query["end_date"], out var end))
            {
                return Error(400, 602, center == null ? $"The center '{request.Query["center_id"]}' does not exist." : "The start and end dates must be dates.");
            }
            var itemType = request.Query["item_type"] ?? "-1";
            var status = request.Query["status"] ?? "-1";
            var sales = Store["sales"].Where(s => (string)s["center"]?["center_code"] == (string)center["code"]
                && Date((string)s["sold_on"], out var soldOn) && soldOn.Date >= start && soldOn.Date <= end
                && (itemType == "-1" || (string)s["item"]?["type"] == itemType)
                && (status == "-1" || (string)s["status"] == status));
            return StandInResponse.Json(new JObject { ["center_sales_report"] = new JArray(sales) });
        }

        /// <summary>The latest level kept for each product of the center at or before the inventory date.</summary>
        private StandInResponse Stock(StandInRequest request)
        {
            var center = Center(request);
            if (center == null || !Date(request.Query["inventory_date"], out var asOf))
            {
                return Error(400, 602, center == null ? $"The center '{request.Query["center_id"]}' does not exist." : "The inventory date must be a date.");
            }
            var levels = Store["stock"].Where(s => (string)s["center_code"] == (string)center["code"] && Date((string)s["date"], out var date) && date <= asOf)
                .GroupBy(s => (string)s["product_code"])
                .Select(g => g.OrderBy(s => Date((string)s["date"], out var date) ? date : DateTime.MinValue).Last());
            return StandInResponse.Json(new JObject { ["list"] = new JArray(levels) });
        }

        private JObject Center(StandInRequest request) => Store["centers"].FirstOrDefault(c => (string)c["id"] == request.Query["center_id"]);

        private static bool Date(string value, out DateTime date) => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

        private static StandInResponse Error(int status, int code, string message) => StandInResponse.Json(new JObject { ["ErrorCode"] = code, ["Message"] = message }, status);
    }
}
