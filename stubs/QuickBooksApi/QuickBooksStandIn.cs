// Stands in for the QuickBooks Online accounting API (v3) of one company at
// https://quickbooks.api.intuit.com, and its OAuth 2 token endpoint at
// https://oauth.platform.intuit.com, for the calls the QuickBooks Online connector makes: the
// query language (select * from Entity where ... startPosition n maxResults m), reads by id and
// batches of creates and (sparse) updates. It keeps what it is sent, answers from that store,
// checks what a service checks (references to records that exist, unique names, the SyncToken of
// an update, lines on a transaction) and answers faults in the service's JSON. It renews tokens for
// the app's client id and secret with a refresh token it issued, and refuses (401) an access token
// it did not issue or that has expired. Its sign-in page (https://appcenter.intuit.com/connect/oauth2)
// sends the browser back with a code and its company's realm id; the token endpoint takes the code
// once, for the same redirect address, for new tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace QuickBooksApi
{
    public class QuickBooksStandIn : StandInServer
    {
        public const string Host = "quickbooks.api.intuit.com";
        public const string OAuthHost = "oauth.platform.intuit.com";
        public const string SignInHost = "appcenter.intuit.com";

        /// <summary>The entities the company keeps, by their name in queries and replies.</summary>
        private static readonly string[] Entities = { "Customer", "Vendor", "Item", "Account", "Currency", "CompanyCurrency", "Term", "PaymentMethod", "TaxCode", "ShipMethod", "Invoice", "SalesReceipt", "CreditMemo", "Bill", "PurchaseOrder", "Payment", "CompanyInfo", "Preferences" };

        private static readonly string[] Transactions = { "Invoice", "SalesReceipt", "CreditMemo", "Bill", "PurchaseOrder" };

        /// <summary>The entity each kind of reference points at (ParentRef: the record's own entity).</summary>
        private static readonly Dictionary<string, string> References = new Dictionary<string, string>
        {
            ["CustomerRef"] = "Customer", ["VendorRef"] = "Vendor", ["ItemRef"] = "Item",
            ["AccountRef"] = "Account", ["ARAccountRef"] = "Account", ["APAccountRef"] = "Account", ["IncomeAccountRef"] = "Account",
            ["ExpenseAccountRef"] = "Account", ["AssetAccountRef"] = "Account", ["DepositToAccountRef"] = "Account",
            ["TaxCodeRef"] = "TaxCode", ["DefaultTaxCodeRef"] = "TaxCode", ["SalesTaxCodeRef"] = "TaxCode", ["PurchaseTaxCodeRef"] = "TaxCode",
            ["PaymentMethodRef"] = "PaymentMethod", ["SalesTermRef"] = "Term", ["TermRef"] = "Term", ["ShipMethodRef"] = "ShipMethod"
        };

        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, DateTime> _refreshTokens = new Dictionary<string, DateTime>();
        private int _lastDocNumber = 1000;

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string RealmId { get; }

        public QuickBooksStandIn(string clientId, string clientSecret, string realmId)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            RealmId = realmId;

            SignInPage("/connect/oauth2", "realmId=" + RealmId);
            Route("POST", "/oauth2/v1/tokens/bearer", Token);
            Route("GET", "/v3/company/{realm}/query", r => Query(r.Query["query"]));
            Route("POST", "/v3/company/{realm}/batch", r => Batch((JObject)r.Json()));
            Route("GET", "/v3/company/{realm}/{entity}/{id}", r => Read(r.Values["entity"], r.Values["id"]));
            Start(Host, OAuthHost, SignInHost);
            Reset();
        }

        #region Seeding

        /// <summary>Empties the company (it keeps its name and preferences: customer numbers, no custom fields) and forgets the requests.</summary>
        public void Reset()
        {
            foreach (var entity in Entities)
            {
                Store[entity].Clear();
            }
            Add("CompanyInfo", new { CompanyName = "Quaberia Test Company" });
            Add("Preferences", new { SalesFormsPrefs = new { CustomTxnNumbers = true, CustomField = new object[0] }, VendorAndPurchasesPrefs = new { POCustomField = new object[0] } });
            lock (Requests) Requests.Clear();
        }

        /// <summary>Creates a record as the service's own screens do, with the fields given.</summary>
        public JObject Add(string entity, object fields)
        {
            var record = JObject.FromObject(fields);
            record["Id"] = Store.NextId().ToString(CultureInfo.InvariantCulture);
            record["SyncToken"] = "0";
            record["MetaData"] = new JObject { ["CreateTime"] = JsonStore.Now(), ["LastUpdatedTime"] = JsonStore.Now() };
            Store[entity].Add(record);
            return record;
        }

        /// <summary>A reference to a record, as a client sends it.</summary>
        public static JObject Ref(JObject record) => new JObject { ["value"] = record["Id"] };

        public JObject Preferences => Store["Preferences"][0];

        /// <summary>A new access token and refresh token, as a finished sign-in gives them.</summary>
        public (string AccessToken, string RefreshToken) SignIn()
        {
            return (Issue(_accessTokens, 3600), Issue(_refreshTokens, 8726400));
        }

        public bool IsRefreshTokenValid(string refreshToken)
        {
            lock (_refreshTokens) return _refreshTokens.TryGetValue(refreshToken, out var expiry) && expiry > DateTime.UtcNow;
        }

        #endregion

        #region Authentication

        private static string Issue(Dictionary<string, DateTime> tokens, int seconds)
        {
            var token = Guid.NewGuid().ToString("N");
            lock (tokens) tokens[token] = DateTime.UtcNow.AddSeconds(seconds);
            return token;
        }

        /// <summary>The code grant (a code the sign-in page issued, once) and the refresh grant, for the app's client id and secret: new tokens; the refresh token used is spent.</summary>
        private StandInResponse Token(StandInRequest request)
        {
            var basic = request.Headers["Authorization"] ?? "";
            if (basic != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientId + ":" + ClientSecret)))
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client" }, 401);
            }
            var form = request.Text.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
            if (form["grant_type"] == "authorization_code" ? !RedeemSignInCode(form["code"], form["redirect_uri"]) : form["grant_type"] != "refresh_token" || !IsRefreshTokenValid(form["refresh_token"]))
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_grant" }, 400);
            }
            if (form["grant_type"] == "refresh_token") lock (_refreshTokens) _refreshTokens.Remove(form["refresh_token"]);
            return StandInResponse.Json(new JObject
            {
                ["token_type"] = "bearer",
                ["access_token"] = Issue(_accessTokens, 3600),
                ["expires_in"] = 3600,
                ["refresh_token"] = Issue(_refreshTokens, 8726400),
                ["x_refresh_token_expires_in"] = 8726400
            });
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith("/v3/"))
            {
                return null;
            }
            var header = request.Headers["Authorization"] ?? "";
            lock (_accessTokens)
            {
                if (!header.StartsWith("Bearer ") || !_accessTokens.TryGetValue(header.Substring(7), out var expiry) || expiry <= DateTime.UtcNow)
                {
                    return StandInResponse.Json(new JObject { ["fault"] = Fault("AUTHENTICATION", "message=AuthenticationFailed; errorCode=003200; statusCode=401", "3200", "The access token is not valid or has expired.", null) }, 401);
                }
            }
            if (request.Path.Split('/')[3] != RealmId)
            {
                return StandInResponse.Json(new JObject { ["Fault"] = Fault("AuthorizationFault", "message=ApplicationAuthorizationFailed; errorCode=003100; statusCode=403", "3100", "The token is not for this company.", null) }, 403);
            }
            return null;
        }

        #endregion

        #region Faults

        private class FaultException : Exception
        {
            public FaultException(string message, string code, string detail, string element = null) : base(message)
            {
                Fault = QuickBooksStandIn.Fault("ValidationFault", message, code, detail, element);
            }

            public JObject Fault { get; }
        }

        private static JObject Fault(string type, string message, string code, string detail, string element)
        {
            var error = new JObject { ["Message"] = message, ["Detail"] = detail, ["code"] = code };
            if (element != null) error["element"] = element;
            return new JObject { ["Error"] = new JArray(error), ["type"] = type };
        }

        private static StandInResponse Answer(Func<JObject> answer)
        {
            try
            {
                var body = answer();
                body["time"] = JsonStore.Now();
                return StandInResponse.Json(body);
            }
            catch (FaultException ex)
            {
                return StandInResponse.Json(new JObject { ["Fault"] = ex.Fault, ["time"] = JsonStore.Now() }, 400);
            }
        }

        private static string Entity(string name)
        {
            return Entities.FirstOrDefault(e => string.Equals(e, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new FaultException("Unsupported Operation", "500", $"Operation {name} is not supported.");
        }

        private JObject Find(string entity, string id)
        {
            return Store[entity].FirstOrDefault(r => (string)r["Id"] == id)
                ?? throw new FaultException("Object Not Found", "610", $"Object Not Found: there is no {entity} with Id {id}.");
        }

        #endregion

        #region Reads

        private StandInResponse Read(string entity, string id) => Answer(() =>
        {
            entity = Entity(entity);
            return new JObject { [entity] = Find(entity, id).DeepClone() };
        });

        private static readonly Regex QueryPattern = new Regex(@"^\s*select\s+\*\s+from\s+(?<entity>\w+)(\s+where\s+(?<where>.+?))?(\s+orderby\s+(?<order>[\w.]+(\s+(asc|desc))?))?(\s+startposition\s+(?<start>\d+))?(\s+maxresults\s+(?<max>\d+))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex ConditionPattern = new Regex(@"^\s*(?<field>[A-Za-z][\w.]*)\s*(?<op><=|>=|!=|<>|=|<|>|\s+like\s+|\s+in\s+)\s*(?<value>'(?:[^'\\]|\\.)*'|true|false|-?\d+(\.\d+)?|\((\s*'(?:[^'\\]|\\.)*'\s*,?)+\))\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>Runs a query of the service's query language on the store.</summary>
        private StandInResponse Query(string query) => Answer(() =>
        {
            var match = QueryPattern.Match(query ?? "");
            if (!match.Success)
            {
                throw new FaultException("Error parsing query", "4000", $"QueryParserError: Encountered an unexpected token in \"{query}\".");
            }
            var entity = Entity(match.Groups["entity"].Value);
            var conditions = match.Groups["where"].Success ? SplitAnd(match.Groups["where"].Value).Select(c => Condition(c, query)).ToList() : new List<Func<JObject, bool>>();
            var start = match.Groups["start"].Success ? int.Parse(match.Groups["start"].Value) : 1;
            var max = match.Groups["max"].Success ? int.Parse(match.Groups["max"].Value) : 100;
            IEnumerable<JObject> records = Store[entity].Where(r => conditions.All(c => c(r)));
            if (match.Groups["order"].Success)
            {
                var order = match.Groups["order"].Value.Split(' ');
                records = order.Length > 1 && order[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                    ? records.OrderByDescending(r => (string)Field(r, order[0]), StringComparer.OrdinalIgnoreCase)
                    : records.OrderBy(r => (string)Field(r, order[0]), StringComparer.OrdinalIgnoreCase);
            }
            var page = records.Skip(Math.Max(start, 1) - 1).Take(max).ToList();
            var response = new JObject();
            if (page.Count > 0)
            {
                response[entity] = new JArray(page.Select(r => r.DeepClone()));
                response["startPosition"] = start;
                response["maxResults"] = page.Count;
            }
            return new JObject { ["QueryResponse"] = response };
        });

        /// <summary>The conditions joined by AND (outside quoted values); the language has no OR.</summary>
        private static IEnumerable<string> SplitAnd(string where)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < where.Length; i++)
            {
                var c = where[i];
                if (c == '\\' && quoted && i + 1 < where.Length)
                {
                    current.Append(c).Append(where[++i]);
                    continue;
                }
                if (c == '\'') quoted = !quoted;
                if (!quoted && Regex.IsMatch(where.Substring(i), @"^\s+and\s+", RegexOptions.IgnoreCase) && current.Length > 0)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    i += Regex.Match(where.Substring(i), @"^\s+and\s+", RegexOptions.IgnoreCase).Length - 1;
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }

        private static Func<JObject, bool> Condition(string condition, string query)
        {
            var match = ConditionPattern.Match(condition);
            if (!match.Success)
            {
                throw new FaultException("Error parsing query", "4000", $"QueryParserError: Encountered an unexpected token in \"{condition.Trim()}\" of \"{query}\".");
            }
            var field = match.Groups["field"].Value;
            var op = match.Groups["op"].Value.Trim().ToLowerInvariant();
            var text = match.Groups["value"].Value;
            var values = text.StartsWith("(")
                ? Regex.Matches(text, @"'((?:[^'\\]|\\.)*)'").Cast<Match>().Select(m => Unescape(m.Groups[1].Value)).ToList()
                : new List<string> { text.StartsWith("'") ? Unescape(text.Substring(1, text.Length - 2)) : text };
            return record =>
            {
                var value = Field(record, field);
                if (value == null || value.Type == JTokenType.Null)
                {
                    return false;
                }
                var actual = (string)value;
                switch (op)
                {
                    case "in": return values.Any(v => Compare(actual, v) == 0);
                    case "like": return Regex.IsMatch(actual, "^" + string.Join(".*", values[0].Split('%').Select(Regex.Escape)) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    case "=": return Compare(actual, values[0]) == 0;
                    case "!=": case "<>": return Compare(actual, values[0]) != 0;
                    case "<": return Compare(actual, values[0]) < 0;
                    case "<=": return Compare(actual, values[0]) <= 0;
                    case ">": return Compare(actual, values[0]) > 0;
                    default: return Compare(actual, values[0]) >= 0;
                }
            };
        }

        private static string Unescape(string value) => Regex.Replace(value, @"\\(.)", "$1");

        /// <summary>A field by its dotted path (names in any case); a reference is compared by its id.</summary>
        private static JToken Field(JObject record, string path)
        {
            JToken token = record;
            foreach (var name in path.Split('.'))
            {
                token = (token as JObject)?.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
            }
            return token is JObject reference ? reference["value"] : token;
        }

        /// <summary>Compares as times, numbers or booleans where both sides are such, else as text without case.</summary>
        private static int Compare(string actual, string value)
        {
            if (decimal.TryParse(actual, NumberStyles.Number, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var b))
            {
                return a.CompareTo(b);
            }
            if (actual.Contains("-") && DateTimeOffset.TryParse(actual, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var at) && DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var bt))
            {
                return at.CompareTo(bt);
            }
            return string.Compare(actual, value, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Writes

        /// <summary>Carries out each create or update of a batch (30 at most) and answers each with the record or its fault.</summary>
        private StandInResponse Batch(JObject request) => Answer(() =>
        {
            var items = request?["BatchItemRequest"] as JArray ?? new JArray();
            if (items.Count > 30)
            {
                throw new FaultException("Batch size limit exceeded", "4001", $"A batch holds at most 30 items; this one holds {items.Count}.");
            }
            var responses = new JArray();
            foreach (JObject item in items)
            {
                var response = new JObject { ["bId"] = item["bId"] };
                try
                {
                    var property = item.Properties().FirstOrDefault(p => p.Name != "bId" && p.Name != "operation" && p.Value is JObject)
                        ?? throw new FaultException("Request has invalid or unsupported property", "2010", "The batch item holds no entity.");
                    var entity = Entity(property.Name);
                    var saved = (string)item["operation"] == "update" ? Update(entity, (JObject)property.Value) : (string)item["operation"] == "create" ? Create(entity, (JObject)property.Value)
                        : throw new FaultException("Unsupported Operation", "500", $"Operation {item["operation"]} is not supported.");
                    response[entity] = saved.DeepClone();
                }
                catch (FaultException ex)
                {
                    response["Fault"] = ex.Fault;
                }
                responses.Add(response);
            }
            return new JObject { ["BatchItemResponse"] = responses };
        });

        private JObject Create(string entity, JObject sent)
        {
            var record = (JObject)sent.DeepClone();
            record.Remove("sparse");
            record.Remove("Id");
            if (Transactions.Contains(entity) && string.IsNullOrEmpty((string)record["DocNumber"]) && (bool?)record["AutoDocNumber"] == true)
            {
                record["DocNumber"] = (++_lastDocNumber).ToString(CultureInfo.InvariantCulture);
            }
            Check(entity, record, null);
            Total(entity, record);
            record["Id"] = Store.NextId().ToString(CultureInfo.InvariantCulture);
            record["SyncToken"] = "0";
            record["MetaData"] = new JObject { ["CreateTime"] = JsonStore.Now(), ["LastUpdatedTime"] = JsonStore.Now() };
            Store[entity].Add(record);
            return record;
        }

        /// <summary>An update of the current version (its SyncToken): a sparse one changes only the fields sent.</summary>
        private JObject Update(string entity, JObject sent)
        {
            var existing = Find(entity, (string)sent["Id"]);
            if ((string)sent["SyncToken"] != (string)existing["SyncToken"])
            {
                throw new FaultException("Stale Object Error", "5010", $"Stale Object Error: You and another user were working on the same thing. The {entity} is at SyncToken {existing["SyncToken"]}, not {sent["SyncToken"]}.");
            }
            var record = (bool?)sent["sparse"] == true ? (JObject)existing.DeepClone() : new JObject { ["Id"] = existing["Id"], ["MetaData"] = existing["MetaData"].DeepClone() };
            foreach (var property in sent.Properties().Where(p => p.Name != "Id" && p.Name != "SyncToken" && p.Name != "MetaData" && p.Name != "sparse"))
            {
                record[property.Name] = property.Value.DeepClone();
            }
            Check(entity, record, existing);
            Total(entity, record);
            record["SyncToken"] = (int.Parse((string)existing["SyncToken"]) + 1).ToString(CultureInfo.InvariantCulture);
            record["MetaData"]["LastUpdatedTime"] = JsonStore.Now();
            Store[entity][Store[entity].IndexOf(existing)] = record;
            return record;
        }

        /// <summary>An invoice's total, as the service works it out from its lines: their amounts, less discounts (sub-total lines are not counted).</summary>
        private static void Total(string entity, JObject record)
        {
            if (entity == "Invoice")
            {
                record["TotalAmt"] = record["Line"].Where(l => (string)l["DetailType"] != "SubTotalLineDetail").Sum(l => ((string)l["DetailType"] == "DiscountLineDetail" ? -1 : 1) * ((decimal?)l["Amount"] ?? 0));
            }
        }

        /// <summary>What the service checks before it keeps a record.</summary>
        private void Check(string entity, JObject record, JObject existing)
        {
            var nameField = entity == "Customer" || entity == "Vendor" ? "DisplayName" : entity == "Item" ? "Name" : null;
            if (nameField != null)
            {
                var name = (string)record[nameField];
                if (string.IsNullOrEmpty(name))
                {
                    throw new FaultException("Required param missing, need to supply the required value for the API", "2020", $"Required parameter {nameField} is missing in the request", nameField);
                }
                if (Store[entity].Any(r => r != existing && string.Equals((string)r[nameField], name, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new FaultException("Duplicate Name Exists Error", "6240", $"The name supplied already exists. : Another {entity.ToLowerInvariant()} is already using the name {name}.", nameField);
                }
            }
            if (Transactions.Contains(entity) && !((record["Line"] as JArray)?.Count > 0))
            {
                throw new FaultException("Required param missing, need to supply the required value for the API", "2020", "Required parameter Line is missing in the request", "Line");
            }
            if (entity == "Payment" && record["TotalAmt"] == null)
            {
                throw new FaultException("Required param missing, need to supply the required value for the API", "2020", "Required parameter TotalAmt is missing in the request", "TotalAmt");
            }
            foreach (var reference in record.Descendants().OfType<JProperty>().Where(p => (p.Name == "ParentRef" || References.ContainsKey(p.Name)) && p.Value is JObject).ToList())
            {
                var target = reference.Name == "ParentRef" ? entity : References[reference.Name];
                var id = (string)reference.Value["value"];
                if (string.IsNullOrEmpty(id))
                {
                    throw new FaultException("Required param missing, need to supply the required value for the API", "2020", $"Required parameter {reference.Name}.value is missing in the request", reference.Name);
                }
                if (!Store[target].Any(r => (string)r["Id"] == id))
                {
                    throw new FaultException("Invalid Reference Id", "2500", $"Invalid Reference Id : no {target} has Id {id}.", reference.Name);
                }
                if (reference.Value["name"] == null)
                {
                    reference.Value["name"] = Store[target].First(r => (string)r["Id"] == id)[target == "Customer" || target == "Vendor" ? "DisplayName" : "Name"];
                }
            }
        }

        #endregion
    }
}
