// Stands in for the EKM REST API (https://api.ekm.net/api/v1/) of one shop and its OAuth token
// endpoint (https://api.ekm.net/connect/token), for the calls the EKM connector makes. It keeps
// customers with their addresses, products with their variants (products with a parent product
// id) and stock, and orders with their statuses; lists are paged and searched with OData filters
// (eq, ne, gt, ge, lt, le, and, or, brackets). Access tokens are handed out as a finished sign-in
// would and renewed with the refresh token (a new refresh token each time); a request without a
// known, unexpired token gets 401, and a renewal with a wrong client or refresh token is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace EkmApi
{
    public class EkmStandIn : StandInServer
    {
        public const string Host = "api.ekm.net";
        private const string Api = "/api/v1/";
        private static readonly string[] Statuses = { "PENDING", "PROCESSING", "DISPATCHED", "COMPLETE", "CANCELLED", "REFUNDED", "FAILED" };

        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();

        public string ClientId { get; }
        public string ClientSecret { get; }

        public EkmStandIn(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;

            Route("POST", "/connect/token", Token);

            Route("GET", Api + "customers/search", r => Page(r, Customers(), r.Query["query"]));
            Route("GET", Api + "customers", r => Page(r, Customers(), null));
            Route("POST", Api + "customers", r => Data(View(SaveCustomer(null, Sent(r)))));
            Route("GET", Api + "customers/{id}", r => Data(View(Find("customers", r.Values["id"]))));
            Route("PUT", Api + "customers/{id}", r => Data(View(SaveCustomer(Find("customers", r.Values["id"]), Sent(r)))));
            Route("GET", Api + "customers/{id}/addresses/search", r => Page(r, Addresses(Find("customers", r.Values["id"])), r.Query["query"]));
            Route("GET", Api + "customers/{id}/addresses", r => Page(r, Addresses(Find("customers", r.Values["id"])), null));
            Route("POST", Api + "customers/{id}/addresses", r => Data(SaveAddress(Find("customers", r.Values["id"]), null, Sent(r))));
            Route("PUT", Api + "customers/{id}/addresses/{address}", r => Data(SaveAddress(Find("customers", r.Values["id"]), r.Values["address"], Sent(r))));

            Route("GET", Api + "orders/search", r => Page(r, Store["orders"], r.Query["query"]));
            Route("GET", Api + "orders", r => Page(r, Store["orders"], null));
            Route("GET", Api + "orders/{id}", r => Data(Find("orders", r.Values["id"])));
            Route("PUT", Api + "orders/{id}/status", r => Data(SetStatus(Find("orders", r.Values["id"]), Sent(r))));

            Route("GET", Api + "variants/search", r => Page(r, Store["products"].Select(View), r.Query["query"]));
            Route("GET", Api + "products/search", r => Page(r, Store["products"].Select(View), r.Query["query"]));
            Route("GET", Api + "products", r => Page(r, Store["products"].Select(View), null));
            Route("POST", Api + "products", r => Data(View(SaveProduct(null, Sent(r), 0))));
            Route("GET", Api + "products/{id}", r => Data(View(Find("products", r.Values["id"]))));
            Route("PUT", Api + "products/{id}", r => Data(View(SaveProduct(Find("products", r.Values["id"]), Sent(r), null))));
            Route("PUT", Api + "products/{id}/stock", r => Data(SetStock(Find("products", r.Values["id"]), Sent(r))));
            Route("GET", Api + "products/{id}/variants", r => Page(r, Variants(Find("products", r.Values["id"])), null));
            Route("POST", Api + "products/{id}/variants", r => AddVariant(Find("products", r.Values["id"]), Sent(r)));
            Route("GET", Api + "products/{id}/variants/{variant}", r => Data(View(Variant(r))));
            Route("PUT", Api + "products/{id}/variants/{variant}", r => Data(View(SaveProduct(Variant(r), Sent(r), null))));

            Start(Host);
        }

        #region Sign-in and seeding

        /// <summary>Empties the shop and forgets every token.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_accessTokens)
            {
                _accessTokens.Clear();
                _refreshTokens.Clear();
            }
        }

        /// <summary>
        /// The tokens a finished sign-in gives: an access token that lasts the given time (a
        /// negative time gives one that has already expired) and a refresh token.
        /// </summary>
        public (string AccessToken, DateTime Expiry, string RefreshToken) SignIn(TimeSpan lifetime)
        {
            var access = "ekm-at-" + Guid.NewGuid().ToString("N");
            var refresh = "ekm-rt-" + Guid.NewGuid().ToString("N");
            var expiry = DateTime.UtcNow.Add(lifetime);
            lock (_accessTokens)
            {
                _accessTokens[access] = expiry;
                _refreshTokens.Add(refresh);
            }
            return (access, expiry, refresh);
        }

        /// <summary>Places an order as the shop's checkout does.</summary>
        public JObject AddOrder(JObject order)
        {
            order["id"] = Store.NextId();
            order["status"] = order["status"] ?? "PENDING";
            order["order_date"] = order["order_date"] ?? JsonStore.Now();
            order["last_updated"] = order["last_updated"] ?? order["order_date"];
            Store["orders"].Add(order);
            return order;
        }

        /// <summary>Adds a product as the shop's admin does.</summary>
        public JObject AddProduct(JObject product) => SaveProduct(null, product, 0);

        public JObject Product(string code) => Store["products"].Single(p => (string)p["product_code"] == code);

        #endregion

        #region Authentication

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith(Api))
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            var token = header.StartsWith("Bearer ") ? header.Substring(7) : null;
            lock (_accessTokens)
            {
                if (token == null || !_accessTokens.TryGetValue(token, out var expiry))
                {
                    return Error(401, "The access token is missing or not valid");
                }
                if (expiry <= DateTime.UtcNow)
                {
                    return Error(401, "The access token has expired");
                }
            }
            return null;
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["client_id"] != ClientId || form["client_secret"] != ClientSecret)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client", ["error_description"] = "The client id or secret is not valid" }, 401);
            }
            if (form["grant_type"] != "refresh_token")
            {
                return StandInResponse.Json(new JObject { ["error"] = "unsupported_grant_type", ["error_description"] = "Only refresh_token grants are accepted" }, 400);
            }
            lock (_accessTokens)
            {
                if (!_refreshTokens.Remove(form["refresh_token"] ?? ""))
                {
                    return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "The refresh token is not valid" }, 400);
                }
            }
            var tokens = SignIn(TimeSpan.FromHours(1));
            return StandInResponse.Json(new JObject
            {
                ["access_token"] = tokens.AccessToken, ["expires_in"] = 3600, ["token_type"] = "Bearer", ["refresh_token"] = tokens.RefreshToken
            });
        }

        #endregion

        #region Reading

        private static StandInResponse Data(JToken data) => StandInResponse.Json(new JObject { ["data"] = data });

        private static StandInResponse Error(int status, string message) => StandInResponse.Json(new JObject { ["errors"] = new JArray(message) }, status);

        private JObject Find(string list, string id)
        {
            return Store.Find(list, long.Parse(id)) ?? throw new NotFound($"No record with id {id} was found");
        }

        private JObject Variant(StandInRequest request)
        {
            var variant = Find("products", request.Values["variant"]);
            if ((long)variant["parent_product_id"] != long.Parse(request.Values["id"]))
            {
                throw new NotFound($"Product {request.Values["id"]} has no variant {request.Values["variant"]}");
            }
            return variant;
        }

        private IEnumerable<JObject> Customers() => Store["customers"].Select(View);

        private IEnumerable<JObject> Addresses(JObject customer) => Store["addresses"].Where(a => (long)a["customer_id"] == (long)customer["id"]);

        private IEnumerable<JObject> Variants(JObject product) => Store["products"].Where(p => (long)p["parent_product_id"] == (long)product["id"]);

        /// <summary>A customer with its addresses, or a product with its variants and its total stock.</summary>
        private JObject View(JObject record)
        {
            var view = (JObject)record.DeepClone();
            if (Store["customers"].Contains(record))
            {
                view["addresses"] = new JArray(Addresses(record));
            }
            else if (Store["products"].Contains(record))
            {
                var variants = Variants(record).ToList();
                view["variants"] = new JArray(variants);
                view["total_product_stock"] = ((long?)record["number_in_stock"] ?? 0) + variants.Sum(v => (long?)v["number_in_stock"] ?? 0);
            }
            return view;
        }

        /// <summary>A page of the records that match the filter, with the paging in meta.</summary>
        private static StandInResponse Page(StandInRequest request, IEnumerable<JObject> records, string query)
        {
            var page = int.Parse(request.Query["page"] ?? "1");
            var limit = int.Parse(request.Query["limit"] ?? "20");
            if (page < 1 || limit < 1 || limit > 100)
            {
                return Error(400, "page must be 1 or more and limit from 1 to 100");
            }
            var matching = string.IsNullOrWhiteSpace(query) ? records.ToList() : records.Where(new Filter(query).Parse()).ToList();
            return StandInResponse.Json(new JObject
            {
                ["data"] = new JArray(matching.Skip((page - 1) * limit).Take(limit)),
                ["meta"] = new JObject
                {
                    ["items_total"] = matching.Count, ["pages_total"] = (matching.Count + limit - 1) / limit, ["current_page"] = page
                }
            });
        }

        #endregion

        #region Writing

        private static JObject Sent(StandInRequest request) => (JObject)request.Json() ?? new JObject();

        /// <summary>Sets the fields sent, except those the shop keeps itself.</summary>
        private static void Apply(JObject record, JObject sent, params string[] kept)
        {
            foreach (var property in sent.Properties().Where(p => p.Name != "id" && !kept.Contains(p.Name)))
            {
                record[property.Name] = property.Value.DeepClone();
            }
        }

        private JObject SaveCustomer(JObject customer, JObject sent)
        {
            var email = (string)sent["email_address"] ?? (string)customer?["email_address"];
            if (string.IsNullOrWhiteSpace(email))
            {
                throw new Invalid("email_address is required");
            }
            if (Store["customers"].Any(c => c != customer && string.Equals((string)c["email_address"], email, StringComparison.OrdinalIgnoreCase)))
            {
                throw new Invalid($"A customer with the email address {email} already exists");
            }
            if (customer == null)
            {
                customer = new JObject { ["id"] = Store.NextId(), ["order_count"] = 0, ["created_date"] = JsonStore.Now() };
                Store["customers"].Add(customer);
            }
            Apply(customer, sent, "addresses", "order_count", "created_date", "modified_date");
            customer["modified_date"] = JsonStore.Now();
            return customer;
        }

        private JObject SaveAddress(JObject customer, string id, JObject sent)
        {
            JObject address;
            if (id == null)
            {
                if (string.IsNullOrWhiteSpace((string)sent["address"]) || string.IsNullOrWhiteSpace((string)sent["post_code"]))
                {
                    throw new Invalid("address and post_code are required");
                }
                address = new JObject { ["id"] = Store.NextId(), ["customer_id"] = customer["id"], ["created_date"] = JsonStore.Now() };
                Store["addresses"].Add(address);
            }
            else
            {
                address = Addresses(customer).FirstOrDefault(a => (long)a["id"] == long.Parse(id)) ?? throw new NotFound($"Customer {customer["id"]} has no address {id}");
            }
            Apply(address, sent, "customer_id", "created_date", "modified_date");
            address["modified_date"] = JsonStore.Now();
            return address;
        }

        /// <summary>Creates (under the parent product given, 0 for a product) or updates a product.</summary>
        private JObject SaveProduct(JObject product, JObject sent, long? parent)
        {
            var code = (string)sent["product_code"];
            if (!string.IsNullOrEmpty(code) && Store["products"].Any(p => p != product && (string)p["product_code"] == code))
            {
                throw new Invalid($"The product code {code} is already in use");
            }
            if (product == null)
            {
                if (parent == 0 && string.IsNullOrWhiteSpace((string)sent["name"]))
                {
                    throw new Invalid("name is required");
                }
                if (sent["price"] == null || sent["price"].Type == JTokenType.Null)
                {
                    throw new Invalid("price is required");
                }
                // A new product has every field the shop shows, with its defaults.
                product = new JObject
                {
                    ["id"] = Store.NextId(), ["parent_product_id"] = parent, ["number_in_stock"] = 0, ["rrp"] = 0, ["charge_delivery"] = true, ["special_offer"] = false,
                    ["product_weight"] = 0, ["can_be_added_to_cart"] = true, ["tax_applicable"] = true, ["live"] = true, ["is_default_variant"] = false
                };
                Store["products"].Add(product);
            }
            if (sent["price"] != null && (double)sent["price"] < 0)
            {
                throw new Invalid("price cannot be negative");
            }
            Apply(product, sent, "parent_product_id", "variants", "total_product_stock", "last_modified");
            product["last_modified"] = JsonStore.Now();
            return product;
        }

        /// <summary>Adds a variant to a product; the answer is every variant of the product.</summary>
        private StandInResponse AddVariant(JObject product, JObject sent)
        {
            var combinations = sent["variant_combinations"] as JArray;
            if (combinations == null || combinations.Count == 0)
            {
                throw new Invalid("variant_combinations are required");
            }
            if (Variants(product).Any(v => JToken.DeepEquals(v["variant_combinations"], combinations)))
            {
                throw new Invalid("A variant with these combinations already exists");
            }
            sent["price"] = sent["price"] ?? product["price"];
            SaveProduct(null, sent, (long)product["id"]);
            return Data(new JArray(Variants(product)));
        }

        private JObject SetStock(JObject product, JObject sent)
        {
            var stock = (long?)sent["number_in_stock"];
            var total = (long?)sent["total_product_stock"];
            var variants = Variants(product).Sum(v => (long?)v["number_in_stock"] ?? 0);
            if (stock == null && total == null)
            {
                throw new Invalid("number_in_stock or total_product_stock is required");
            }
            if ((stock ?? total - variants) < 0)
            {
                throw new Invalid("The stock cannot be negative");
            }
            product["number_in_stock"] = stock ?? total - variants;
            product["last_modified"] = JsonStore.Now();
            return new JObject { ["id"] = product["id"], ["number_in_stock"] = product["number_in_stock"], ["total_product_stock"] = (long)product["number_in_stock"] + variants };
        }

        /// <summary>Sets an order's status; with email_customer the shop e-mails the customer.</summary>
        private JObject SetStatus(JObject order, JObject sent)
        {
            var status = ((string)sent["status"] ?? "").ToUpperInvariant();
            if (!Statuses.Contains(status))
            {
                throw new Invalid($"'{sent["status"]}' is not a valid order status");
            }
            order["status"] = status;
            order["last_updated"] = JsonStore.Now();
            if ((bool?)sent["email_customer"] == true)
            {
                Store["emails"].Add(new JObject { ["to"] = order["customer_details"]?["email_address"], ["order_number"] = order["order_number"], ["status"] = status });
            }
            return order;
        }

        #endregion

        #region Errors

        private class Invalid : Exception
        {
            public Invalid(string message) : base(message) { }
        }

        private class NotFound : Exception
        {
            public NotFound(string message) : base(message) { }
        }

        /// <summary>A refused write is a 400 and an unknown record a 404, each with its message.</summary>
        private new void Route(string method, string pattern, Func<StandInRequest, StandInResponse> handler)
        {
            base.Route(method, pattern, r =>
            {
                try
                {
                    return handler(r);
                }
                catch (Invalid ex)
                {
                    return Error(400, ex.Message);
                }
                catch (NotFound ex)
                {
                    return Error(404, ex.Message);
                }
            });
        }

        #endregion

        #region Filters

        /// <summary>
        /// An OData filter over JSON records: comparisons of a field with a quoted text, a number, a
        /// date or true/false, joined by and/or (and binding first) and grouped by brackets.
        /// </summary>
        private class Filter
        {
            private readonly List<string> _tokens;
            private int _at;

            public Filter(string query)
            {
                _tokens = Regex.Matches(query, @"'(?:[^']|'')*'|\(|\)|[^\s()]+").Cast<Match>().Select(m => m.Value).ToList();
            }

            public Func<JObject, bool> Parse()
            {
                var filter = Or();
                if (_at != _tokens.Count)
                {
                    throw new Invalid($"The query could not be read at '{_tokens[_at]}'");
                }
                return filter;
            }

            private string Next() => _at < _tokens.Count ? _tokens[_at++] : throw new Invalid("The query ends too soon");

            private bool Take(string word)
            {
                if (_at < _tokens.Count && string.Equals(_tokens[_at], word, StringComparison.OrdinalIgnoreCase))
                {
                    _at++;
                    return true;
                }
                return false;
            }

            private Func<JObject, bool> Or()
            {
                var left = And();
                while (Take("or"))
                {
                    var l = left;
                    var right = And();
                    left = r => l(r) || right(r);
                }
                return left;
            }

            private Func<JObject, bool> And()
            {
                var left = Comparison();
                while (Take("and"))
                {
                    var l = left;
                    var right = Comparison();
                    left = r => l(r) && right(r);
                }
                return left;
            }

            private Func<JObject, bool> Comparison()
            {
                if (Take("("))
                {
                    var inner = Or();
                    if (!Take(")"))
                    {
                        throw new Invalid("A bracket is not closed in the query");
                    }
                    return inner;
                }
                var field = Next();
                var op = Next().ToLowerInvariant();
                var literal = Next();
                var value = literal.StartsWith("'") ? literal.Substring(1, literal.Length - 2).Replace("''", "'") : literal;
                Func<int, bool> test;
                switch (op)
                {
                    case "eq": test = c => c == 0; break;
                    case "ne": test = c => c != 0; break;
                    case "gt": test = c => c > 0; break;
                    case "ge": test = c => c >= 0; break;
                    case "lt": test = c => c < 0; break;
                    case "le": test = c => c <= 0; break;
                    default: throw new Invalid($"'{op}' is not a known operator");
                }
                return r =>
                {
                    var token = r.SelectToken(field.Replace('/', '.'));
                    if (token == null || token.Type == JTokenType.Null)
                    {
                        return value == "null" && (op == "eq");
                    }
                    return test(Compare(token.ToString(), value));
                };
            }

            private static int Compare(string field, string value)
            {
                if (decimal.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var b))
                {
                    return a.CompareTo(b);
                }
                if (DateTime.TryParse(field, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var d) && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var e))
                {
                    return d.CompareTo(e);
                }
                return string.Compare(field, value, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion
    }
}
