// Stands in for the Eskimo EPOS web API of one account, https://api.eskimo.test, for the calls the
// Eskimo connector makes: the password-grant token endpoint (answering access_token and the expiry
// as ".expires"), the customer and product searches (query filters by change date, paging and
// limits), and the sales, tender, account payment and invoice payment searches (a JSON filter body).
// It keeps the records it is seeded with and every request it is sent, answers each search from
// them, refuses a wrong username or password with a 400, a request without a token it issued or
// with one that has expired with a 401, and a search body it cannot read with a 400.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace EskimoApi
{
    public class EskimoStandIn : StandInServer
    {
        public const string Host = "api.eskimo.test";

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string Username { get; }
        public string Password { get; }

        /// <summary>How long a token issued by the token endpoint lasts.</summary>
        public int TokenLifetimeSeconds { get; set; } = 3600;

        public EskimoStandIn(string username, string password)
        {
            Username = username;
            Password = password;

            Route("POST", "/token", Token);
            Route("GET", "/api/Customers/Search", Customers);
            Route("GET", "/api/Products/Search", Products);
            Route("POST", "/api/Sales/Search", r => Search(r, "sales", "DatePlaced", "FromDate", "ToDate", "StoreNumber=StoreID", "ReceiptNumber", "TillNumber"));
            Route("POST", "/api/Customers/SearchAccountPayments", r => Search(r, "account_payments", "PaymentDate", "DateFrom", "DateTo"));
            Route("POST", "/api/Customers/SearchInvoicePayments", r => Search(r, "invoice_payments", "PaymentDate", "DateFrom", "DateTo", "CustomerID", "InvoiceID"));
            Route("POST", "/api/Tenders/All", Tenders);
            Start(Host);
        }

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Makes every token issued so far expire now.</summary>
        public void ExpireTokens()
        {
            lock (_tokens)
            {
                foreach (var token in _tokens.Keys.ToList()) _tokens[token] = DateTime.UtcNow.AddMinutes(-1);
            }
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = request.Text.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1].Replace('+', ' ') : ""));
            string Field(string name) => form.TryGetValue(name, out var value) ? value : null;
            if (Field("grant_type") != "password")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
            }
            if (Field("username") != Username || Field("password") != Password)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." }, 400);
            }
            var token = Guid.NewGuid().ToString("N");
            var expires = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds);
            lock (_tokens) _tokens[token] = expires;
            return StandInResponse.Json(new JObject
            {
                ["access_token"] = token,
                ["token_type"] = "bearer",
                ["expires_in"] = TokenLifetimeSeconds,
                [".expires"] = expires.ToString("R", CultureInfo.InvariantCulture)
            });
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

        private static DateTime? Date(JToken value) => value == null || value.Type == JTokenType.Null ? (DateTime?)null : (DateTime)value;

        private static int? Int(string value) => int.TryParse(value, out var number) ? number : (int?)null;

        private StandInResponse Customers(StandInRequest request)
        {
            var query = request.Query;
            IEnumerable<JObject> customers = Store["customers"];
            if (query["DateFrom"] != null)
            {
                var from = DateTime.Parse(query["DateFrom"], CultureInfo.InvariantCulture);
                customers = customers.Where(c => Date(c["LastUpdated"]) >= from);
            }
            foreach (var field in new[] { "EmailAddress", "CompanyName" })
            {
                if (query[field] != null) customers = customers.Where(c => (string)c[field] == query[field]);
            }
            if (Int(query["RecordLimit"]) is int limit) customers = customers.Take(limit);
            return StandInResponse.Json(new JArray(customers));
        }

        private StandInResponse Products(StandInRequest request)
        {
            var query = request.Query;
            IEnumerable<JObject> products = Store["products"];
            if (query["DateFrom"] != null)
            {
                var from = DateTime.Parse(query["DateFrom"], CultureInfo.InvariantCulture);
                products = products.Where(p => Date(p["LastUpdated"]) >= from);
            }
            var start = Int(query["StartPosition"]) ?? 1;
            if (start < 1)
            {
                return StandInResponse.Json(new JObject { ["Message"] = "StartPosition must be 1 or more." }, 400);
            }
            products = products.Skip(start - 1);
            if (Int(query["RecordCount"]) is int count) products = products.Take(count);
            if (Int(query["MaxRecords"]) is int max) products = products.Take(max);
            return StandInResponse.Json(new JArray(products));
        }

        /// <summary>Answers the records of a collection whose date lies within the body's dates and that match its other fields.</summary>
        private StandInResponse Search(StandInRequest request, string collection, string dateField, string fromField, string toField, params string[] matchFields)
        {
            JObject filter;
            try
            {
                filter = (JObject)request.Json();
            }
            catch (Exception)
            {
                return StandInResponse.Json(new JObject { ["Message"] = "The request is invalid." }, 400);
            }
            var from = Date(filter[fromField]);
            var to = Date(filter[toField]);
            if (from > to)
            {
                return StandInResponse.Json(new JObject { ["Message"] = $"{fromField} must be before {toField}." }, 400);
            }
            IEnumerable<JObject> records = Store[collection];
            records = records.Where(r => (from == null || Date(r[dateField]) >= from) && (to == null || Date(r[dateField]) <= to));
            foreach (var field in matchFields)
            {
                // "StoreNumber=StoreID": the filter's field, then the record's where it is named otherwise.
                var names = field.Split('=');
                var value = filter[names[0]];
                if (value != null && value.Type != JTokenType.Null)
                {
                    records = records.Where(r => (string)r[names[names.Length - 1]] == (string)value);
                }
            }
            return StandInResponse.Json(new JArray(records));
        }

        private StandInResponse Tenders(StandInRequest request)
        {
            var filter = (JObject)request.Json();
            IEnumerable<JObject> tenders = Store["tenders"];
            // Each filter is All (0), only those with the flag (1) or only those without it (2).
            foreach (var field in new[] { new[] { "CreditCardTenders", "CreditCard" }, new[] { "EskimoRangeTenders", "EskimoRange" }, new[] { "ActiveTenders", "Active" } })
            {
                var value = filter[field[0]];
                if (value == null || value.Type == JTokenType.Null || (int)value == 0) continue;
                var wanted = (int)value == 1;
                tenders = tenders.Where(t => ((bool?)t[field[1]] ?? false) == wanted);
            }
            return StandInResponse.Json(new JArray(tenders));
        }
    }
}
