// Stands in for the Sage 200 Standard/Extra Online API (https://api.columbus.sage.com/uk/<edition>/accounts/v1)
// and the token endpoint of Sage's identity service (https://id.sage.com/oauth/token), for one site and
// company. Every resource is a list of JSON records: reads take OData's $filter, $orderby, $top, $skip
// and $expand; a POST adds a record (a posted transaction for the transaction resources, which then
// stands on the ledger), a PUT changes one. Ids that a record refers to must exist. Requests need the
// subscription key, the site and company, and a bearer token that the identity service issued and
// that has not expired; a refresh token is used once and replaced. The identity service's sign-in
// page (https://id.sage.com/authorize) sends the browser on with a code, which the token endpoint
// takes once (authorization-code grant); the sites resource lists the user's site and company
// without a site or company.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace Sage200Api
{
    public class Sage200StandIn : StandInServer
    {
        public const string ApiHost = "api.columbus.sage.com", IdentityHost = "id.sage.com";

        private readonly string _subscriptionKey, _clientId, _siteId, _companyId, _companyName;
        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private int _tokens;

        /// <summary>The resource each id field refers to.</summary>
        private static readonly Dictionary<string, string> References = new Dictionary<string, string>
        {
            ["customer_id"] = "customers", ["supplier_id"] = "suppliers", ["bank_id"] = "banks", ["bank_from_id"] = "banks",
            ["bank_to_id"] = "banks", ["product_id"] = "products", ["warehouse_id"] = "warehouses", ["tax_code_id"] = "tax_codes",
            ["default_tax_code_id"] = "tax_codes", ["currency_id"] = "currencies", ["cheque_currency_id"] = "currencies",
            ["country_code_id"] = "country_codes", ["address_country_code_id"] = "country_codes", ["product_group_id"] = "product_groups",
            ["salutation_id"] = "salutations", ["posted_tran_id"] = "sales_posted_transactions", ["currency_iso_code_id"] = "currency_iso_codes",
            ["cost_centre_id"] = "cost_centres", ["department_id"] = "departments", ["report_category_id"] = "nominal_report_categories",
            ["consolidated_nominal_code_id"] = "nominal_codes"
        };

        /// <summary>Lists a record holds that are kept as records of their own, linked back by a key.</summary>
        private static readonly Dictionary<string, (string Field, string Resource, string Key)[]> Children = new Dictionary<string, (string, string, string)[]>();

        /// <summary>What each transaction resource posts: its ledger, transaction type, sign and trader.</summary>
        private static readonly Dictionary<string, (string Ledger, string Type, int Sign, string Trader)> Postings = new Dictionary<string, (string, string, int, string)>
        {
            ["sales_invoices"] = ("sales", "TradingAccountEntryTypeInvoice", 1, "customer_id"),
            ["sales_credit_notes"] = ("sales", "TradingAccountEntryTypeCreditNote", -1, "customer_id"),
            ["sales_receipts"] = ("sales", "TradingAccountEntryTypePurchasePaymentSalesReceipt", -1, "customer_id"),
            ["sales_payments"] = ("sales", "TradingAccountEntryTypePurchaseReceiptSalesPayment", 1, "customer_id"),
            ["purchase_invoices"] = ("purchase", "TradingAccountEntryTypeInvoice", 1, "supplier_id"),
            ["purchase_credit_notes"] = ("purchase", "TradingAccountEntryTypeCreditNote", -1, "supplier_id"),
            ["purchase_payments"] = ("purchase", "TradingAccountEntryTypePurchasePaymentSalesReceipt", -1, "supplier_id"),
            ["purchase_receipts"] = ("purchase", "TradingAccountEntryTypePurchaseReceiptSalesPayment", 1, "supplier_id"),
            ["bank_payment"] = ("bank", "Payment", -1, "bank_id"),
            ["bank_receipt"] = ("bank", "Receipt", 1, "bank_id"),
            ["bank_transfer"] = ("bank", "Transfer", 1, "bank_from_id"),
            ["sop_orders"] = (null, null, 0, "customer_id"),
            ["pop_orders"] = (null, null, 0, "supplier_id"),
            ["sales_allocations"] = (null, null, 0, "customer_id")
        };

        /// <summary>The fields a new record of the resource must have, and must not share with another.</summary>
        private static readonly Dictionary<string, (string[] Required, string Unique)> Rules = new Dictionary<string, (string[], string)>
        {
            ["customers"] = (new[] { "reference", "name" }, "reference"),
            ["suppliers"] = (new[] { "reference", "name" }, "reference"),
            ["products"] = (new[] { "code", "name", "product_group_id" }, "code"),
            ["salutations"] = (new[] { "code" }, "code")
        };

        static Sage200StandIn()
        {
            foreach (var trader in new[] { "customer", "supplier" })
            {
                Children[trader + "s"] = new[] { ("contacts", trader + "_contacts", trader + "_id") };
                Children[trader + "_contacts"] = new[] { "emails", "telephones", "mobiles", "faxes", "websites" }
                    .Select(kind => (kind, trader + "_" + kind, trader + "_contact_id")).ToArray();
            }
        }

        public Sage200StandIn(string subscriptionKey, string clientId, string siteId, int companyId, string companyName)
        {
            _subscriptionKey = subscriptionKey;
            _clientId = clientId;
            _siteId = siteId;
            _companyId = companyId.ToString();
            _companyName = companyName;
            Reset();

            SignInPage("/authorize");
            Route("POST", "/oauth/token", Token);
            Route("GET", "/uk/{edition}/accounts/v1/sites", r => StandInResponse.Json(new JArray(new JObject { ["site_id"] = _siteId, ["site_name"] = _siteId, ["company_id"] = int.Parse(_companyId), ["company_name"] = _companyName })));
            const string api = "/uk/{edition}/accounts/v1/{resource}";
            Route("GET", api, Read);
            Route("POST", api, r => Write(r.Values["resource"], null, (JObject)r.Json()));
            Route("PUT", api + "/{id}", r => Write(r.Values["resource"], r.Values["id"], (JObject)r.Json()));
            Start(ApiHost, IdentityHost);
        }

        #region Tokens

        /// <summary>Signs the user in as the browser sign-in would: a new access token (valid for the seconds given) and refresh token.</summary>
        public JObject SignIn(int expiresIn = 480)
        {
            var n = ++_tokens;
            _accessTokens[$"access-{n}"] = DateTime.UtcNow.AddSeconds(expiresIn);
            _refreshTokens.Add($"refresh-{n}");
            return new JObject { ["access_token"] = $"access-{n}", ["refresh_token"] = $"refresh-{n}", ["expires_in"] = expiresIn, ["token_type"] = "Bearer" };
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["client_id"] != _clientId)
            {
                return StandInResponse.Json(new JObject { ["error"] = "access_denied", ["error_description"] = "Unauthorized" }, 401);
            }
            if (form["grant_type"] == "authorization_code")
            {
                return RedeemSignInCode(form["code"], form["redirect_uri"]) ? StandInResponse.Json(SignIn())
                    : StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid authorization code" }, 403);
            }
            if (form["grant_type"] != "refresh_token" || !_refreshTokens.Remove(form["refresh_token"] ?? ""))
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "Unknown or invalid refresh token." }, 403);
            }
            return StandInResponse.Json(SignIn());
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith("/uk/"))
            {
                return null;
            }
            var token = (request.Headers["Authorization"] ?? "").Replace("Bearer ", "");
            if (request.Headers["ocp-apim-subscription-key"] != _subscriptionKey)
            {
                return Error("Access denied due to invalid subscription key.", 401);
            }
            if (!_accessTokens.TryGetValue(token, out var expiry) || expiry < DateTime.UtcNow)
            {
                return Error("Authorization has been denied for this request.", 401);
            }
            if (!request.Path.EndsWith("/sites") && (request.Headers["X-Site"] != _siteId || request.Headers["X-Company"] != _companyId))
            {
                return Error("The site or company is not one that this user can access.", 403);
            }
            return null;
        }

        #endregion

        #region Records

        /// <summary>Empties the company (but its details) and forgets the requests; tokens stay valid.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            Store["company_details"].Add(new JObject { ["name"] = _companyName, ["date_time_updated"] = Now() });
        }

        /// <summary>Adds a record as it stands in Sage, with an id and update time unless it has them.</summary>
        public JObject Add(string resource, object record)
        {
            var added = JObject.FromObject(record);
            added["id"] = added["id"] ?? Store.NextId();
            added["date_time_updated"] = added["date_time_updated"] ?? Now();
            Store[resource].Add(added);
            SaveChildren(resource, added);
            return added;
        }

        public JObject Find(string resource, object id) => Store[resource].FirstOrDefault(r => (string)r["id"] == Convert.ToString(id));

        private StandInResponse Read(StandInRequest request)
        {
            try
            {
                return StandInResponse.Json(new JArray(Query(request)));
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                return Error(ex.Message, 400);
            }
        }

        private List<JObject> Query(StandInRequest request)
        {
            var resource = request.Values["resource"];
            IEnumerable<JObject> records = Store[resource].ToList();
            var filter = request.Query["$filter"];
            if (!string.IsNullOrEmpty(filter))
            {
                var tokens = Regex.Matches(filter, @"\(|\)|'(?:[^']|'')*'|[^\s()]+").Cast<Match>().Select(m => m.Value).ToList();
                records = records.Where(r => { var i = 0; return Or(r, tokens, ref i); }).ToList();
            }
            foreach (var order in (request.Query["$orderby"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Reverse())
            {
                var part = order.Trim().Split(' ');
                records = part.Length > 1 && part[1] == "desc"
                    ? records.OrderByDescending(r => (string)r[part[0]], Comparer<string>.Create(Compare))
                    : records.OrderBy(r => (string)r[part[0]], Comparer<string>.Create(Compare));
            }
            records = records.Skip(int.Parse(request.Query["$skip"] ?? "0")).Take(int.Parse(request.Query["$top"] ?? "100000"));
            var expand = (request.Query["$expand"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return records.Select(r => View(resource, r, expand)).ToList();
        }

        /// <summary>A record with the records named in $expand filled in from the ids it holds.</summary>
        private JObject View(string resource, JObject record, string[] expand)
        {
            var view = (JObject)record.DeepClone();
            foreach (var name in expand)
            {
                var child = Children.TryGetValue(resource, out var children) ? children.FirstOrDefault(c => c.Field == name) : default;
                if (child.Resource != null)
                {
                    view[name] = new JArray(Store[child.Resource].Where(c => (string)c[child.Key] == (string)record["id"]).Select(c => View(child.Resource, c, Children.ContainsKey(child.Resource) ? Children[child.Resource].Select(g => g.Field).ToArray() : new string[0])));
                }
                else if (References.TryGetValue(name + "_id", out var referenced) && record[name + "_id"] != null)
                {
                    view[name] = Find(referenced, record[name + "_id"])?.DeepClone();
                }
            }
            return view;
        }

        private StandInResponse Write(string resource, string id, JObject sent)
        {
            var existing = id == null ? null : Find(resource, id);
            if (id != null && existing == null)
            {
                return Error($"No {resource} record has the id {id}.", 404);
            }
            var refused = Check(resource, existing, sent);
            if (refused != null)
            {
                return refused;
            }
            if (Postings.TryGetValue(resource, out var posting) && posting.Ledger != null)
            {
                sent["urn"] = Store.NextId();
                Store[resource].Add(sent);
                Post(resource, posting, sent);
                return StandInResponse.Json(new JObject { ["urn"] = sent["urn"] });
            }
            if (resource == "sales_allocations")
            {
                Store[resource].Add(sent);
                foreach (var line in sent["allocation_lines"])
                {
                    var posted = Find("sales_posted_transactions", line["posted_tran_id"]);
                    posted["document_outstanding_value"] = (decimal)posted["document_outstanding_value"] - (decimal)line["value_to_allocate"];
                    posted["document_allocated_value"] = ((decimal?)posted["document_allocated_value"] ?? 0) + (decimal)line["value_to_allocate"];
                    posted["date_time_updated"] = Now();
                }
                return StandInResponse.Json(new JObject { ["urn"] = Store.NextId() });
            }
            if (existing == null)
            {
                sent["id"] = Store.NextId();
                sent["date_time_created"] = Now();
                existing = sent;
                Store[resource].Add(existing);
            }
            else
            {
                foreach (var property in sent.Properties().Where(p => p.Name != "id" && p.Value.Type != JTokenType.Null))
                {
                    existing[property.Name] = property.Value.DeepClone();
                }
            }
            existing["date_time_updated"] = Now();
            SaveChildren(resource, existing);
            return StandInResponse.Json(existing);
        }

        /// <summary>A 400 for a missing or repeated field, or an id that refers to no record.</summary>
        private StandInResponse Check(string resource, JObject existing, JObject sent)
        {
            if (existing == null && Rules.TryGetValue(resource, out var rule))
            {
                var missing = rule.Required.FirstOrDefault(f => string.IsNullOrEmpty((string)sent[f]));
                if (missing != null)
                {
                    return Error($"The {missing} field is required.", 400);
                }
                if (Store[resource].Any(r => string.Equals((string)r[rule.Unique], (string)sent[rule.Unique], StringComparison.OrdinalIgnoreCase)))
                {
                    return Error($"The {rule.Unique} '{sent[rule.Unique]}' is already in use.", 400);
                }
            }
            if (Postings.TryGetValue(resource, out var posting))
            {
                var required = resource == "bank_transfer" ? new[] { "bank_from_id", "bank_to_id" } : sent["cheque_value"] != null ? new[] { posting.Trader, "bank_id" } : new[] { posting.Trader };
                foreach (var trader in required.Distinct())
                {
                    if (sent[trader] == null || sent[trader].Type == JTokenType.Null)
                    {
                        return Error($"The {trader} field is required.", 400);
                    }
                }
            }
            foreach (var line in resource == "sales_allocations" ? sent["allocation_lines"] ?? new JArray() : new JArray())
            {
                var outstanding = (decimal?)Find("sales_posted_transactions", line["posted_tran_id"])?["document_outstanding_value"] ?? 0;
                var value = (decimal?)line["value_to_allocate"] ?? 0;
                if (value * outstanding < 0 || Math.Abs(value) > Math.Abs(outstanding))
                {
                    return Error($"The value to allocate ({value}) is more than the transaction's outstanding value ({outstanding}).", 400);
                }
            }
            foreach (var property in sent.DescendantsAndSelf().OfType<JProperty>().Where(p => References.ContainsKey(p.Name) && p.Value.Type == JTokenType.Integer))
            {
                if (Find(References[property.Name], property.Value) == null)
                {
                    return Error($"The {property.Name} {property.Value} does not refer to an existing record.", 400);
                }
            }
            return null;
        }

        /// <summary>Stands a posted document on its ledger (sales, purchase or bank), as one transaction with the document's urn.</summary>
        private void Post(string resource, (string Ledger, string Type, int Sign, string Trader) posting, JObject sent)
        {
            var gross = ((decimal?)sent["document_goods_value"] ?? 0) + ((decimal?)sent["document_tax_value"] ?? 0);
            if (sent["cheque_value"] != null) gross = (decimal)sent["cheque_value"];
            if (posting.Ledger == "bank")
            {
                var legs = resource == "bank_transfer"
                    ? new[] { ("Payment", sent["bank_from_id"], -(decimal)sent["payment_value"]), ("Receipt", sent["bank_to_id"], (decimal?)sent["receipt_value"] ?? (decimal)sent["payment_value"]) }
                    : new[] { (posting.Type, sent["bank_id"], posting.Sign * gross) };
                foreach (var leg in legs)
                {
                    var items = sent["nominal_analysis_items"] as JArray ?? new JArray();
                    Add("bank_posted_transactions", new JObject
                    {
                        ["bank_id"] = leg.Item2, ["bank_transaction_type"] = leg.Item1, ["urn"] = sent["urn"], ["cheque_value"] = leg.Item3,
                        ["reference"] = sent["reference"], ["second_reference"] = sent["second_reference"], ["transaction_date"] = sent["transaction_date"],
                        ["posted_date"] = Now(), ["cheque_currency_id"] = sent["cheque_currency_id"], ["bank_cheque_to_base_currency_rate"] = sent["exchange_rate"] ?? 1,
                        ["cheque_to_account_currency_rate"] = sent["cheque_exchange_rate"] ?? 1,
                        ["nominal_analysis_items"] = new JArray(items.Select(i => new JObject { ["code"] = i["code"], ["cost_centre"] = i["cost_centre"], ["department"] = i["department"], ["narrative"] = i["narrative"], ["value"] = i["goods_value"] ?? i["value"] }))
                    });
                }
                return;
            }
            var posted = new JObject
            {
                [posting.Trader] = sent[posting.Trader], ["trader_transaction_type"] = posting.Type, ["urn"] = sent["urn"], ["posted_date"] = Now(),
                ["document_gross_value"] = gross, ["document_outstanding_value"] = posting.Sign * gross, ["document_allocated_value"] = 0
            };
            foreach (var field in new[] { "reference", "second_reference", "transaction_date", "due_date", "exchange_rate", "document_goods_value", "document_tax_value", "document_discount_value", "discount_percent", "discount_days", "settled_immediately", "tax_analysis_items", "nominal_analysis_items" })
            {
                posted[field] = sent[field]?.DeepClone();
            }
            Add(posting.Ledger + "_posted_transactions", posted);
            if (sent["bank_id"] != null && sent["bank_id"].Type != JTokenType.Null)
            {
                var receipt = posting.Type == "TradingAccountEntryTypePurchasePaymentSalesReceipt" == (posting.Ledger == "sales");
                Add("bank_posted_transactions", new JObject { ["bank_id"] = sent["bank_id"], ["bank_transaction_type"] = receipt ? "Receipt" : "Payment", ["urn"] = sent["urn"], ["cheque_value"] = receipt ? gross : -gross, ["reference"] = sent["reference"], ["transaction_date"] = sent["transaction_date"], ["posted_date"] = Now() });
            }
        }

        /// <summary>Keeps the lists of a record (e.g. a customer's contacts) as records of their own, giving new ones ids.</summary>
        private void SaveChildren(string resource, JObject record)
        {
            if (!Children.TryGetValue(resource, out var children))
            {
                return;
            }
            foreach (var child in children.Where(c => record[c.Field] is JArray))
            {
                foreach (var item in record[child.Field].Cast<JObject>())
                {
                    item[child.Key] = record["id"];
                    var stored = item["id"] != null && item["id"].Type != JTokenType.Null ? Find(child.Resource, item["id"]) : null;
                    if (stored == null)
                    {
                        item["id"] = Store.NextId();
                        Store[child.Resource].Add(stored = new JObject());
                    }
                    foreach (var property in item.Properties().Where(p => p.Value.Type != JTokenType.Null))
                    {
                        stored[property.Name] = property.Value.DeepClone();
                    }
                    stored["date_time_updated"] = Now();
                    SaveChildren(child.Resource, stored);
                }
            }
        }

        #endregion

        #region Filters

        private static bool Or(JObject record, List<string> tokens, ref int i)
        {
            var result = And(record, tokens, ref i);
            while (i < tokens.Count && tokens[i] == "or")
            {
                i++;
                result = And(record, tokens, ref i) | result;
            }
            return result;
        }

        private static bool And(JObject record, List<string> tokens, ref int i)
        {
            var result = Term(record, tokens, ref i);
            while (i < tokens.Count && tokens[i] == "and")
            {
                i++;
                result = Term(record, tokens, ref i) & result;
            }
            return result;
        }

        private static bool Term(JObject record, List<string> tokens, ref int i)
        {
            if (tokens[i] == "(")
            {
                i++;
                var inner = Or(record, tokens, ref i);
                i++;
                return inner;
            }
            var field = record.SelectToken(tokens[i].Replace('/', '.'));
            var op = tokens[i + 1];
            var literal = tokens[i + 2];
            i += 3;
            if (!new[] { "eq", "ne", "gt", "ge", "lt", "le" }.Contains(op))
            {
                throw new ArgumentException("The $filter operator " + op + " is not supported.");
            }
            var value = field == null || field.Type == JTokenType.Null ? null : field.Type == JTokenType.Date ? ((DateTime)field).ToString("o") : (string)field;
            var given = literal == "null" ? null : literal.StartsWith("'") ? literal.Substring(1, literal.Length - 2).Replace("''", "'") : literal;
            if (value == null || given == null)
            {
                return op == "eq" ? value == given : op == "ne" && value != given;
            }
            var compared = Compare(value, given);
            switch (op)
            {
                case "eq": return compared == 0;
                case "ne": return compared != 0;
                case "gt": return compared > 0;
                case "ge": return compared >= 0;
                case "lt": return compared < 0;
                default: return compared <= 0;
            }
        }

        /// <summary>Compares as numbers, else as dates, else as text without case.</summary>
        private static int Compare(string a, string b)
        {
            if (a == null || b == null) return a == b ? 0 : a == null ? -1 : 1;
            if (decimal.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && decimal.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            {
                return x.CompareTo(y);
            }
            const DateTimeStyles styles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;
            if (DateTime.TryParse(a, CultureInfo.InvariantCulture, styles, out var d) && DateTime.TryParse(b, CultureInfo.InvariantCulture, styles, out var e))
            {
                return d.CompareTo(e);
            }
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        public static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

        private static StandInResponse Error(string message, int status) => StandInResponse.Json(new JObject { ["Message"] = message }, status);
    }
}
