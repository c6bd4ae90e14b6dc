// Stands in for the Sage Business Cloud Accounting API v3.1 of one business at
// https://api.accounting.sage.com, and its OAuth token endpoint at https://oauth.accounting.sage.com,
// for the calls the connector makes: the token refresh, and the lists, creation and update of the
// resources under /v3.1/. It keeps what it is sent and answers reads from that store, checks what
// it is sent (required fields, ids that must name stored records, unique references and item
// codes), works out invoice totals, and refuses a wrong or expired access token (401) and a wrong
// or used refresh token. Its sign-in page (https://www.sageone.com/oauth2/auth/central) sends the
// browser back with a code, which the token endpoint takes once, for the same redirect address, for
// new tokens; /v3.1/businesses lists its business.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace SageAccountingApi
{
    public class SageAccountingStandIn : StandInServer
    {
        public const string ApiHost = "api.accounting.sage.com";
        public const string OAuthHost = "oauth.accounting.sage.com";
        public const string SignInHost = "www.sageone.com";
        private const string SignInPath = "/oauth2/auth/central";

        /// <summary>The lifetimes of the tokens issued, in seconds, as the token endpoint gives them.</summary>
        public int AccessTokenLifetime { get; set; } = 300;
        public int RefreshTokenLifetime { get; set; } = 2678400;

        private static readonly string[] Invoices = { "sales_invoices", "sales_credit_notes", "purchase_invoices", "purchase_credit_notes" };

        /// <summary>Fields each new record must have.</summary>
        private static readonly Dictionary<string, string[]> Required = new Dictionary<string, string[]>
        {
            ["contacts"] = new[] { "name", "reference", "contact_type_ids" },
            ["addresses"] = new[] { "contact_id", "address_line_1" },
            ["contact_persons"] = new[] { "address_id", "name" },
            ["products"] = new[] { "item_code", "description" },
            ["services"] = new[] { "item_code", "description" },
            ["stock_items"] = new[] { "item_code", "description" },
            ["sales_invoices"] = new[] { "contact_id", "date", "invoice_lines" },
            ["sales_credit_notes"] = new[] { "contact_id", "date", "credit_note_lines" },
            ["purchase_invoices"] = new[] { "contact_id", "date", "invoice_lines" },
            ["purchase_credit_notes"] = new[] { "contact_id", "date", "credit_note_lines" },
            ["contact_payments"] = new[] { "transaction_type_id", "contact_id", "bank_account_id", "date", "total_amount" }
        };

        /// <summary>The list an id field (by the end of its name) must name a record of.</summary>
        private static readonly (string Suffix, string[] Lists)[] References =
        {
            ("ledger_account_id", new[] { "ledger_accounts" }), ("tax_rate_id", new[] { "tax_rates" }), ("bank_account_id", new[] { "bank_accounts" }),
            ("contact_id", new[] { "contacts" }), ("address_id", new[] { "addresses" }), ("product_id", new[] { "products" }), ("service_id", new[] { "services" }),
            ("payment_method_id", new[] { "payment_methods" }), ("product_sales_price_type_id", new[] { "product_sales_price_types" }),
            ("service_rate_type_id", new[] { "service_rate_types" }), ("artefact_id", Invoices)
        };

        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, DateTime> _refreshTokens = new Dictionary<string, DateTime>();

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string BusinessId { get; }
        public string BusinessName { get; } = "Tea Shop Ltd";

        public SageAccountingStandIn(string clientId, string clientSecret, string businessId)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            BusinessId = businessId;

            SignInPage(SignInPath);
            Route("POST", "/token", Token);
            Route("GET", "/v3.1/businesses", r => StandInResponse.Json(new JObject { ["$total"] = 1, ["$page"] = 1, ["$items"] = new JArray(new JObject { ["id"] = BusinessId, ["displayed_as"] = BusinessName, ["name"] = BusinessName, ["$path"] = "/businesses/" + BusinessId }) }));
            Route("GET", "/v3.1/{resource}", r => List(r.Values["resource"], r.Query));
            Route("POST", "/v3.1/{resource}", r => Write(r.Values["resource"], null, (JObject)r.Json()));
            Route("PUT", "/v3.1/{resource}/{id}", r => Write(r.Values["resource"], r.Values["id"], (JObject)r.Json()));
            Start(ApiHost, OAuthHost, SignInHost);
        }

        #region Seeding

        /// <summary>Empties the business, forgets the requests and the tokens issued.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_accessTokens) { _accessTokens.Clear(); _refreshTokens.Clear(); }
        }

        /// <summary>Adds a record as the accounting screens would, with its id and times.</summary>
        public JObject Add(string resource, object record)
        {
            var added = JObject.FromObject(record);
            added["id"] = NewId();
            added["displayed_as"] = added["displayed_as"] ?? DisplayedAs(added);
            added["$path"] = $"/{resource}/{added["id"]}";
            return Store.Add(resource, added);
        }

        /// <summary>The tokens a finished sign-in hands over (its code exchanged), as the token endpoint answers.</summary>
        public JObject SignIn() => Issue();

        /// <summary>Ends the life of every access token issued so far.</summary>
        public void ExpireAccessTokens()
        {
            lock (_accessTokens) foreach (var token in _accessTokens.Keys.ToList()) _accessTokens[token] = DateTime.UtcNow.AddSeconds(-1);
        }

        #endregion

        #region Tokens

        private JObject Issue()
        {
            var access = NewId();
            var refresh = NewId();
            lock (_accessTokens)
            {
                _accessTokens[access] = DateTime.UtcNow.AddSeconds(AccessTokenLifetime);
                _refreshTokens[refresh] = DateTime.UtcNow.AddSeconds(RefreshTokenLifetime);
            }
            return new JObject
            {
                ["access_token"] = access, ["expires_in"] = AccessTokenLifetime, ["token_type"] = "bearer", ["refresh_token"] = refresh,
                ["refresh_token_expires_in"] = RefreshTokenLifetime, ["scope"] = "full_access", ["requested_by_id"] = "user-1"
            };
        }

        /// <summary>A sign-in's code or a refresh token is used once: the answer carries a new pair.</summary>
        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (request.Host != OAuthHost) return StandInResponse.Json(new JObject { ["error"] = "not_found" }, 404);
            if (form["client_id"] != ClientId || form["client_secret"] != ClientSecret) return OAuthError("invalid_client", 401);
            if (form["grant_type"] == "authorization_code") return RedeemSignInCode(form["code"], form["redirect_uri"]) ? StandInResponse.Json(Issue()) : OAuthError("invalid_grant", 400);
            if (form["grant_type"] != "refresh_token") return OAuthError("unsupported_grant_type", 400);
            lock (_accessTokens)
            {
                if (!_refreshTokens.TryGetValue(form["refresh_token"] ?? "", out var expires) || expires <= DateTime.UtcNow) return OAuthError("invalid_grant", 400);
                _refreshTokens.Remove(form["refresh_token"]);
            }
            return StandInResponse.Json(Issue());
        }

        private static StandInResponse OAuthError(string error, int status) => StandInResponse.Json(new JObject { ["error"] = error }, status);

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Path == "/token" || request.Path == SignInPath) return null;
            var header = request.Headers["Authorization"] ?? "";
            var token = header.StartsWith("Bearer ") ? header.Substring(7) : "";
            lock (_accessTokens)
            {
                if (request.Host != ApiHost || !_accessTokens.TryGetValue(token, out var expires) || expires <= DateTime.UtcNow)
                {
                    return Errors(401, ("AuthenticationFailed", "The access token is invalid or has expired.", ""));
                }
            }
            return request.Headers["X-Business"] == BusinessId || request.Path == "/v3.1/businesses" ? null : Errors(403, ("BusinessNotFound", "The business given in X-Business is not one of the user's.", "X-Business"));
        }

        #endregion

        #region Lists

        private StandInResponse List(string resource, System.Collections.Specialized.NameValueCollection query)
        {
            IEnumerable<JObject> records = Store[resource];
            foreach (var key in query.AllKeys.Where(k => k != null))
            {
                var value = query[key];
                switch (key)
                {
                    case "search":
                        records = records.Where(r => new[] { "name", "reference", "item_code", "description", "invoice_number", "credit_note_number", "vendor_reference", "displayed_as" }
                            .Any(f => ((string)r[f])?.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0));
                        break;
                    case "contact_type_id":
                        records = records.Where(r => r["contact_types"]?.Any(t => (string)t["id"] == value) == true);
                        break;
                    case "email":
                        records = records.Where(r => string.Equals((string)r.SelectToken("main_contact_person.email") ?? (string)r["email"], value, StringComparison.OrdinalIgnoreCase));
                        break;
                    case "visible_in":
                        records = records.Where(r => (bool?)r["visible_in_" + value] == true);
                        break;
                    case "active":
                        records = records.Where(r => r["active"] == null || (bool)r["active"] == (value == "true"));
                        break;
                    case "contact_id":
                    case "address_id":
                    case "transaction_type_id":
                    case "status_id":
                        records = records.Where(r => (string)r.SelectToken(key.Substring(0, key.Length - 3) + ".id") == value);
                        break;
                    case "updated_or_created_since":
                        records = records.Where(r => Date((string)r["updated_at"]) >= Date(value));
                        break;
                    case "from_date":
                        records = records.Where(r => Date((string)r["date"]) >= Date(value));
                        break;
                    case "to_date":
                        records = records.Where(r => Date((string)r["date"]) <= Date(value));
                        break;
                }
            }
            var all = records.ToList();
            var size = Math.Min(int.Parse(query["items_per_page"] ?? "20"), 200);
            var page = int.Parse(query["page"] ?? "1");
            var attributes = (query["attributes"] ?? "").Split(',').Where(a => a != "").ToList();
            return StandInResponse.Json(new JObject
            {
                ["$total"] = all.Count, ["$page"] = page, ["$itemsPerPage"] = size,
                ["$next"] = page * size < all.Count ? $"/{resource}?page={page + 1}" : null,
                ["$back"] = page > 1 ? $"/{resource}?page={page - 1}" : null,
                ["$items"] = new JArray(all.Skip((page - 1) * size).Take(size).Select(r => View(r, attributes)))
            });
        }

        /// <summary>A record with its id, displayed_as and $path, and the attributes asked for (all for "all").</summary>
        private static JObject View(JObject record, List<string> attributes)
        {
            if (attributes.Contains("all")) return (JObject)record.DeepClone();
            var view = new JObject { ["id"] = record["id"], ["displayed_as"] = record["displayed_as"], ["$path"] = record["$path"] };
            foreach (var attribute in attributes.Where(a => record[a] != null)) view[attribute] = record[attribute].DeepClone();
            return view;
        }

        #endregion

        #region Writes

        /// <summary>Creates (no id) or updates a record sent as {"singular name": {...}}.</summary>
        private StandInResponse Write(string resource, string id, JObject body)
        {
            var singular = resource.EndsWith("ies") ? resource.Substring(0, resource.Length - 3) + "y" : resource.EndsWith("sses") ? resource.Substring(0, resource.Length - 2) : resource.TrimEnd('s');
            if (!(body?[singular] is JObject sent)) return Errors(422, ("RecordInvalid", $"The body must hold the {singular} to save.", singular));

            var existing = id == null ? null : Store[resource].FirstOrDefault(r => (string)r["id"] == id);
            if (id != null && existing == null) return Errors(404, ("RecordNotFound", $"No {singular} has the id {id}.", "id"));

            var record = (JObject)(existing ?? new JObject()).DeepClone();
            foreach (var property in sent.Properties().Where(p => p.Name != "id")) record[property.Name] = property.Value.DeepClone();

            var errors = Check(resource, record, existing).ToArray();
            if (errors.Length > 0) return Errors(422, errors);

            if (record["contact_type_ids"] is JArray types)
            {
                record["contact_types"] = new JArray(types.Select(t => new JObject { ["id"] = t, ["displayed_as"] = (string)t == "CUSTOMER" ? "Customer" : "Supplier" }));
                record.Remove("contact_type_ids");
            }
            if (Invoices.Contains(resource)) Total(resource, record, existing == null);
            if (resource == "contact_payments") Allocate(record);
            Link(record);

            if (existing != null)
            {
                Store.Update(existing, record);
                return StandInResponse.Json(existing);
            }
            record["id"] = NewId();
            record["$path"] = $"/{resource}/{record["id"]}";
            record["displayed_as"] = DisplayedAs(record);
            if (resource == "contacts")
            {
                // A new contact's main and delivery addresses are kept as its first address records.
                foreach (var address in new[] { "main_address", "delivery_address" }.Select(a => record[a]).OfType<JObject>().Where(a => a["id"] == null))
                {
                    var added = Add("addresses", address);
                    added["contact"] = new JObject { ["id"] = record["id"], ["displayed_as"] = record["displayed_as"], ["$path"] = record["$path"] };
                    added["is_main_address"] = address == record["main_address"];
                    address["id"] = added["id"];
                }
            }
            return StandInResponse.Json(Store.Add(resource, record), 201);
        }

        /// <summary>What the record lacks or names wrongly, as the API words it.</summary>
        private IEnumerable<(string, string, string)> Check(string resource, JObject record, JObject existing)
        {
            foreach (var field in Required.TryGetValue(resource, out var required) ? required : new string[0])
            {
                var value = record[field];
                if (existing != null && value == null) continue;
                if (value == null || value.Type == JTokenType.Null || (value.Type == JTokenType.String && (string)value == "") || (value is JArray array && array.Count == 0))
                    yield return ("RecordInvalid", "can't be blank", field);
            }
            foreach (var unique in new[] { "reference", "item_code" }.Where(f => (resource == "contacts" && f == "reference") || (f == "item_code" && record[f] != null)))
            {
                if (Store[resource].Any(r => r != existing && string.Equals((string)r[unique], (string)record[unique], StringComparison.OrdinalIgnoreCase)))
                    yield return ("RecordInvalid", "has already been taken", unique);
            }
            if (record["contact_type_ids"] is JArray types && types.Any(t => (string)t != "CUSTOMER" && (string)t != "VENDOR"))
                yield return ("RecordInvalid", "is not a contact type", "contact_type_ids");
            if (resource == "contact_payments" && !new[] { "CUSTOMER_RECEIPT", "CUSTOMER_REFUND", "VENDOR_PAYMENT", "VENDOR_REFUND" }.Contains((string)record["transaction_type_id"]))
                yield return ("RecordInvalid", "is not a transaction type", "transaction_type_id");
            foreach (var id in record.Descendants().OfType<JProperty>().Where(p => p.Value.Type == JTokenType.String))
            {
                var reference = References.FirstOrDefault(r => id.Name.EndsWith(r.Suffix));
                if (reference.Lists != null && !reference.Lists.Any(list => Store[list].Any(r => (string)r["id"] == (string)id.Value)))
                    yield return ("RecordInvalid", $"No record has the id {id.Value}", id.Name);
            }
        }

        /// <summary>Each id sent (e.g. contact_id) is kept as the API answers it: a link {id, displayed_as, $path} under the name without _id.</summary>
        private void Link(JObject record)
        {
            foreach (var property in record.Descendants().OfType<JProperty>().Where(p => p.Name.EndsWith("_id") && p.Value.Type == JTokenType.String).ToList())
            {
                var reference = References.FirstOrDefault(r => property.Name.EndsWith(r.Suffix));
                var target = reference.Lists?.SelectMany(list => Store[list]).FirstOrDefault(r => (string)r["id"] == (string)property.Value);
                var parent = (JObject)property.Parent;
                property.Remove();
                parent[property.Name.Substring(0, property.Name.Length - 3)] = new JObject { ["id"] = property.Value, ["displayed_as"] = target?["displayed_as"] ?? property.Value, ["$path"] = target?["$path"] };
            }
        }

        /// <summary>Line amounts (unit price less discount, times quantity), tax at the line's rate unless given, and the totals; a new sales document gets the next number.</summary>
        private void Total(string resource, JObject record, bool isNew)
        {
            var lines = (JArray)(record["invoice_lines"] ?? record["credit_note_lines"]);
            foreach (JObject line in lines)
            {
                var net = (((double?)line["unit_price"] ?? 0) - ((double?)line["discount_amount"] ?? 0)) * ((double?)line["quantity"] ?? 1);
                var rate = Store["tax_rates"].FirstOrDefault(t => (string)t["id"] == (string)line["tax_rate_id"]);
                line["net_amount"] = Math.Round(net, 2);
                line["tax_amount"] = line["tax_amount"] ?? Math.Round(net * ((double?)rate?["percentage"] ?? 0) / 100, 2);
                line["total_amount"] = Math.Round(net + (double)line["tax_amount"], 2);
            }
            record["net_amount"] = Math.Round(lines.Sum(l => (double)l["net_amount"]), 2);
            record["tax_amount"] = Math.Round(lines.Sum(l => (double)l["tax_amount"]), 2);
            record["total_amount"] = Math.Round(lines.Sum(l => (double)l["total_amount"]), 2);
            record["outstanding_amount"] = record["total_amount"];
            if (isNew && resource.StartsWith("sales_"))
            {
                var field = resource == "sales_invoices" ? "invoice_number" : "credit_note_number";
                record[field] = (resource == "sales_invoices" ? "SI-" : "SCN-") + (Store[resource].Count + 1);
            }
        }

        /// <summary>A payment's allocations take their amounts off the documents' outstanding amounts.</summary>
        private void Allocate(JObject payment)
        {
            foreach (var allocation in payment["allocated_artefacts"]?.OfType<JObject>() ?? new JObject[0])
            {
                var artefact = Invoices.SelectMany(list => Store[list]).First(r => (string)r["id"] == (string)allocation["artefact_id"]);
                artefact["outstanding_amount"] = Math.Round((double)artefact["outstanding_amount"] - ((double?)allocation["amount"] ?? 0), 2);
            }
        }

        #endregion

        #region Answers

        private static string NewId() => Guid.NewGuid().ToString("N");

        private static string DisplayedAs(JObject record)
        {
            return (string)(record["name"] ?? record["description"] ?? record["invoice_number"] ?? record["credit_note_number"] ?? record["reference"] ?? record["address_line_1"]) ?? "";
        }

        private static DateTime? Date(string value) => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date) ? date : (DateTime?)null;

        /// <summary>The API's error answer: a list of {$severity, $dataCode, $message, $source}.</summary>
        private static StandInResponse Errors(int status, params (string Code, string Message, string Source)[] errors)
        {
            return StandInResponse.Json(new JArray(errors.Select(e => new JObject { ["$severity"] = "error", ["$dataCode"] = e.Code, ["$message"] = e.Message, ["$source"] = e.Source })), status);
        }

        #endregion
    }
}
