// Stands in for the SparkLayer API of one site, https://app.sparklayer.io, for the calls the
// SparkLayer connector makes: the token endpoint (client credentials grant for the site named by the
// Site-Id header), the site's price lists (listed, created, changed and deleted by slug) and the
// pricing of each SKU per price list (read, and set per price list). It keeps what it is sent and
// answers reads from it; records it cannot take are answered in the problem-details form (type,
// title, status, detail and errors by property); wrong client credentials, a token it did not issue
// for the site and an expired token are refused (401).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace SparkLayerApi
{
    public class SparkLayerStandIn : StandInServer
    {
        public const string Host = "app.sparklayer.io";
        private const string V1 = "/api/v1/";
        private static readonly string[] Sources = { "custom", "platform", "integration" };

        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        public string SiteId { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }

        /// <summary>How long a token stays valid here; expires_in always announces an hour.</summary>
        public int TokenLifetimeSeconds { get; set; } = 3600;

        public SparkLayerStandIn(string siteId, string clientId, string clientSecret)
        {
            SiteId = siteId;
            ClientId = clientId;
            ClientSecret = clientSecret;

            Route("POST", "/api/auth/token", Token);
            Route("GET", V1 + "price-lists", r => StandInResponse.Json(new JArray(Store["price_lists"].Select(Public))));
            Route("POST", V1 + "price-lists", r => CreatePriceList((JObject)r.Json()));
            Route("PATCH", V1 + "price-lists/{slug}", r => UpdatePriceList(r.Values["slug"], (JObject)r.Json()));
            Route("DELETE", V1 + "price-lists/{slug}", r => DeletePriceList(r.Values["slug"]));
            Route("GET", V1 + "pricing/{sku}", r => StandInResponse.Json(Pricing(r.Values["sku"])));
            Route("PUT", V1 + "pricing/{sku}", r => SetPricing(r.Values["sku"], (JArray)r.Json()));
            Start(Host);
        }

        #region Seeding

        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            TokenLifetimeSeconds = 3600;
        }

        /// <summary>The price list with that slug, or null.</summary>
        public JObject PriceList(string slug) => Store["price_lists"].FirstOrDefault(p => (string)p["slug"] == slug);

        /// <summary>The pricing of the SKU as the API answers it: per price list, its prices.</summary>
        public JArray Pricing(string sku) => new JArray(Store["pricing"].Where(p => (string)p["sku"] == sku).Select(p => new JObject { ["price_list_slug"] = p["price_list_slug"], ["prices"] = p["prices"].DeepClone() }));

        #endregion

        #region Authentication

        private StandInResponse Token(StandInRequest request)
        {
            var body = request.Json() as JObject;
            if ((string)body?["grant_type"] != "client_credentials")
            {
                return Problem(400, "unsupported_grant_type", "Only the client_credentials grant is supported.");
            }
            if (request.Headers["Site-Id"] != SiteId || (string)body["client_id"] != ClientId || (string)body["client_secret"] != ClientSecret)
            {
                return Problem(401, "invalid_client", "The client credentials are invalid for this site.");
            }
            var token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds);
            return StandInResponse.Json(new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/api/auth/token")
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            DateTime expiry;
            bool known;
            lock (_tokens) known = header.StartsWith("Bearer ") && _tokens.TryGetValue(header.Substring(7), out expiry) && expiry > DateTime.UtcNow;
            if (!known || request.Headers["Site-Id"] != SiteId)
            {
                return Problem(401, "unauthorized", "The access token is invalid or has expired.");
            }
            return null;
        }

        #endregion

        #region Price lists

        private StandInResponse CreatePriceList(JObject priceList)
        {
            var slug = (string)priceList["slug"];
            var errors = new JArray();
            if (String.IsNullOrEmpty(slug) || !Regex.IsMatch(slug, "^[a-z0-9]+(?:[-_][a-z0-9]+)*$"))
            {
                errors.Add(Error("slug", "The slug must be lower-case letters and digits, joined by hyphens or underscores.", "invalid_slug"));
            }
            if (String.IsNullOrEmpty((string)priceList["name"]))
            {
                errors.Add(Error("name", "The name is required.", "required"));
            }
            if (!Regex.IsMatch((string)priceList["currency_code"] ?? "", "^[A-Z]{3}$"))
            {
                errors.Add(Error("currency_code", "The currency code must be a 3 letter ISO 4217 code.", "invalid_currency"));
            }
            if (priceList["source"] != null && !Sources.Contains((string)priceList["source"]))
            {
                errors.Add(Error("source", "The source must be custom, platform or integration.", "invalid_source"));
            }
            if (errors.Count > 0)
            {
                return Problem(422, "validation_failed", "The price list is invalid.", errors);
            }
            if (PriceList(slug) != null)
            {
                return Problem(409, "conflict", "A price list with the slug '" + slug + "' already exists.");
            }
            var record = new JObject { ["slug"] = slug, ["name"] = priceList["name"], ["currency_code"] = priceList["currency_code"], ["source"] = priceList["source"] ?? "custom" };
            Store.Add("price_lists", record);
            return StandInResponse.Json(Public(record), 201);
        }

        private StandInResponse UpdatePriceList(string slug, JObject changes)
        {
            var record = PriceList(slug);
            if (record == null)
            {
                return Problem(404, "not_found", "No price list has the slug '" + slug + "'.");
            }
            var errors = new JArray(new[] { "currency_code", "source" }.Where(f => changes[f] != null).Select(f => Error(f, "The " + f + " of a price list cannot be changed.", "read_only")));
            if (changes["name"] != null && String.IsNullOrEmpty((string)changes["name"]))
            {
                errors.Add(Error("name", "The name cannot be empty.", "required"));
            }
            if (errors.Count > 0)
            {
                return Problem(422, "validation_failed", "The price list is invalid.", errors);
            }
            if (changes["name"] != null)
            {
                record["name"] = changes["name"];
            }
            record["updated_at"] = JsonStore.Now();
            return StandInResponse.Json(Public(record));
        }

        private StandInResponse DeletePriceList(string slug)
        {
            var record = PriceList(slug);
            if (record == null)
            {
                return Problem(404, "not_found", "No price list has the slug '" + slug + "'.");
            }
            Store["price_lists"].Remove(record);
            Store["pricing"].RemoveAll(p => (string)p["price_list_slug"] == slug);
            return new StandInResponse { Status = 204, Content = new byte[0] };
        }

        private static JObject Public(JObject priceList) => new JObject { ["slug"] = priceList["slug"], ["name"] = priceList["name"], ["currency_code"] = priceList["currency_code"], ["source"] = priceList["source"] };

        #endregion

        #region Pricing

        /// <summary>Sets the prices of the SKU in each price list given (a list not given keeps its prices); all or nothing.</summary>
        private StandInResponse SetPricing(string sku, JArray pricing)
        {
            var errors = new JArray();
            for (var i = 0; i < pricing.Count; i++)
            {
                var slug = (string)pricing[i]["price_list_slug"];
                if (PriceList(slug) == null)
                {
                    errors.Add(Error($"[{i}].price_list_slug", "No price list has the slug '" + slug + "'.", "not_found"));
                }
                var prices = pricing[i]["prices"] as JArray ?? new JArray();
                for (var j = 0; j < prices.Count; j++)
                {
                    if (prices[j]["quantity"] == null) prices[j]["quantity"] = 1;
                    if ((int)prices[j]["quantity"] < 1)
                    {
                        errors.Add(Error($"[{i}].prices[{j}].quantity", "The quantity must be 1 or more.", "invalid_quantity"));
                    }
                    if (prices[j]["price"] == null || (decimal)prices[j]["price"] < 0)
                    {
                        errors.Add(Error($"[{i}].prices[{j}].price", "The price must be 0 or more.", "invalid_price"));
                    }
                }
                if (prices.GroupBy(p => (int)p["quantity"]).Any(g => g.Count() > 1))
                {
                    errors.Add(Error($"[{i}].prices", "Each quantity may have one price only.", "duplicate_quantity"));
                }
            }
            if (errors.Count > 0)
            {
                return Problem(422, "validation_failed", "The pricing of '" + sku + "' is invalid.", errors);
            }
            foreach (JObject listPricing in pricing)
            {
                Store["pricing"].RemoveAll(p => (string)p["sku"] == sku && (string)p["price_list_slug"] == (string)listPricing["price_list_slug"]);
                Store["pricing"].Add(new JObject { ["sku"] = sku, ["price_list_slug"] = listPricing["price_list_slug"], ["prices"] = new JArray((listPricing["prices"] ?? new JArray()).OrderBy(p => (int)p["quantity"])) });
            }
            return StandInResponse.Json(Pricing(sku));
        }

        #endregion

        private static JObject Error(string property, string message, string code) => new JObject { ["property"] = property, ["message"] = message, ["code"] = code };

        private static StandInResponse Problem(int status, string title, string detail, JArray errors = null)
        {
            var problem = new JObject { ["type"] = "about:blank", ["title"] = title, ["status"] = status, ["detail"] = detail };
            if (errors != null) problem["errors"] = errors;
            return new StandInResponse { Status = status, Body = problem, ContentType = "application/problem+json" };
        }
    }
}
