// Stands in for the Business Central API v2.0 of one company at
// https://api.businesscentral.dynamics.com/v2.0/{environment}/api/v2.0/companies({id})/ and the
// sign-in token endpoint at https://login.microsoftonline.com/common/oauth2/token, for the calls
// the Business Central connector makes: lists of any entity with $filter, $select, $orderby, $top,
// $skip and $expand (lines, default dimensions and the records an entity refers to by id), reads
// by id, creates and updates (If-Match against the record's ETag) of records and of their lines,
// and the post and send actions of documents and journals. It keeps what it is sent: it gives ids,
// numbers, ETags and change times, fills the numbers and names of the records referred to by id
// (and the ids of those referred to by number), works out line amounts and document totals, and
// refuses what Business Central refuses (a key that is taken, a record referred to that does not
// exist, a document without lines posted, a journal that does not balance) with the reason. Its
// sign-in page (https://login.microsoftonline.com/common/oauth2/authorize) sends the browser back
// with a code that the token endpoint exchanges once, for the same redirect address; it lists its
// one environment and company to the connection editor. It hands out access tokens for the client
// and the codes and refresh tokens it gave, replacing the refresh token at each renewal, and
// answers 401 to a wrong or expired access token.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace BusinessCentralApi
{
    public class BusinessCentralStandIn : StandInServer
    {
        public const string ApiHost = "api.businesscentral.dynamics.com";
        public const string LoginHost = "login.microsoftonline.com";

        /// <summary>The lines (children) each entity has, reached as entity(id)/child.</summary>
        private static readonly Dictionary<string, string> Children = new Dictionary<string, string>
        {
            ["salesOrders"] = "salesOrderLines", ["salesInvoices"] = "salesInvoiceLines", ["salesQuotes"] = "salesQuoteLines", ["salesCreditMemos"] = "salesCreditMemoLines",
            ["salesShipments"] = "salesShipmentLines", ["purchaseOrders"] = "purchaseOrderLines", ["purchaseInvoices"] = "purchaseInvoiceLines", ["purchaseReceipts"] = "purchaseReceiptLines",
            ["journals"] = "journalLines", ["customers"] = "defaultDimensions", ["vendors"] = "defaultDimensions", ["items"] = "defaultDimensions"
        };

        /// <summary>The entities served, with the field that is their key (unique) and the prefix of the numbers given to new ones.</summary>
        private static readonly Dictionary<string, (string Key, string Series)> Entities = new Dictionary<string, (string, string)>
        {
            ["customers"] = ("number", "C"), ["vendors"] = ("number", "V"), ["items"] = ("number", "I"), ["accounts"] = ("number", null),
            ["itemCategories"] = ("code", null), ["paymentTerms"] = ("code", null), ["paymentMethods"] = ("code", null), ["shipmentMethods"] = ("code", null), ["taxGroups"] = ("code", null), ["journals"] = ("code", null),
            ["salesOrders"] = ("number", "S-ORD"), ["salesInvoices"] = ("number", "S-INV"), ["salesQuotes"] = ("number", "S-QUO"), ["salesCreditMemos"] = ("number", "S-CR"), ["salesShipments"] = ("number", "S-SHPT"),
            ["purchaseOrders"] = ("number", "P-ORD"), ["purchaseInvoices"] = ("number", "P-INV"), ["purchaseReceipts"] = ("number", "P-RCPT"),
            ["customerPayments"] = ("lineNumber", null), ["vendorPayments"] = ("lineNumber", null),
            ["salesOrderLines"] = ("sequence", null), ["salesInvoiceLines"] = ("sequence", null), ["salesQuoteLines"] = ("sequence", null), ["salesCreditMemoLines"] = ("sequence", null), ["salesShipmentLines"] = ("sequence", null),
            ["purchaseOrderLines"] = ("sequence", null), ["purchaseInvoiceLines"] = ("sequence", null), ["purchaseReceiptLines"] = ("sequence", null), ["journalLines"] = ("lineNumber", null), ["defaultDimensions"] = ("dimensionCode", null)
        };

        /// <summary>Fields that refer to another record: by id, with the list and the field that holds its number (or code), and the name copied from it.</summary>
        private static readonly (string Id, string List, string Number, string Name)[] References =
        {
            ("customerId", "customers", "customerNumber", "customerName"), ("billToCustomerId", "customers", "billToCustomerNumber", "billToName"),
            ("vendorId", "vendors", "vendorNumber", "vendorName"), ("payToVendorId", "vendors", "payToVendorNumber", "payToName"),
            ("itemCategoryId", "itemCategories", "itemCategoryCode", null), ("paymentTermsId", "paymentTerms", null, null), ("paymentMethodId", "paymentMethods", null, null),
            ("shipmentMethodId", "shipmentMethods", null, null), ("orderId", "salesOrders", "orderNumber", null), ("accountId", "accounts", "accountNumber", null), ("itemId", "items", null, null)
        };

        /// <summary>Fields every list can be filtered on, besides those its records hold.</summary>
        private static readonly string[] CommonFields = { "id", "number", "code", "displayName", "email", "phoneNumber", "externalDocumentNumber", "sequence", "itemId", "lineNumber", "dimensionCode", "lastModifiedDateTime", "status" };

        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private readonly Dictionary<string, DateTime> _accessTokens = new Dictionary<string, DateTime>();
        private long _version;
        private long _lastId = 0x10000000;
        private readonly Dictionary<string, int> _series = new Dictionary<string, int>();

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string Environment { get; }
        public string CompanyId { get; }

        /// <summary>The company's name, as the connection editor lists it.</summary>
        public string CompanyName { get; set; } = "CRONUS UK Ltd.";

        public BusinessCentralStandIn(string clientId, string clientSecret, string environment, string companyId)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            Environment = environment;
            CompanyId = companyId;
            const string company = "/v2.0/{environment}/api/v2.0/companies({company})/";
            SignInPage("/common/oauth2/authorize");
            Route("POST", "/common/oauth2/token", Token);
            Route("GET", "/environments/v1.1", r => StandInResponse.Json(new JObject { ["value"] = new JArray(new JObject { ["name"] = Environment, ["type"] = "Production", ["applicationFamily"] = "BusinessCentral" }) }));
            Route("GET", "/v2.0/{environment}/api/v1.0/companies", r => r.Values["environment"] != Environment
                ? Error(404, "NoEnvironment", $"The environment '{r.Values["environment"]}' does not exist.")
                : StandInResponse.Json(new JObject { ["value"] = new JArray(new JObject { ["id"] = CompanyId, ["name"] = CompanyName, ["displayName"] = CompanyName }) }));
            Route("GET", company + "{entity}({id})/{child}({childId})", r => Company(r) ?? Answer(Line(r), r));
            Route("PATCH", company + "{entity}({id})/{child}({childId})", r => Company(r) ?? Update(r, Line(r)));
            Route("POST", company + "{entity}({id})/Microsoft.NAV.{action}", r => Company(r) ?? Act(r.Values["entity"], Find(r.Values["entity"], r.Values["id"]), r.Values["action"]));
            Route("GET", company + "{entity}({id})/{child}", r => Company(r) ?? List(r.Values["child"], r.Values["child"], r, Find(r.Values["entity"], r.Values["id"])));
            Route("POST", company + "{entity}({id})/{child}", r => Company(r) ?? Create(r.Values["child"], (JObject)r.Json(), Find(r.Values["entity"], r.Values["id"]), r.Values["entity"]));
            Route("GET", company + "{entity}({id})", r => Company(r) ?? Answer(Find(r.Values["entity"], r.Values["id"]), r));
            Route("PATCH", company + "{entity}({id})", r => Company(r) ?? Update(r, Find(r.Values["entity"], r.Values["id"])));
            Route("GET", company + "{entity}", r => Company(r) ?? List(r.Values["entity"], r.Values["entity"], r, null));
            Route("POST", company + "{entity}", r => Company(r) ?? Create(r.Values["entity"], (JObject)r.Json(), null, null));
            Start(ApiHost, LoginHost);
        }

        #region Seeding

        /// <summary>Empties the company and forgets the requests.</summary>
        public void Reset()
        {
            foreach (var list in Entities.Keys.Concat(new[] { "generalLedgerEntries", "sentDocuments" }))
            {
                Store[list].Clear();
            }
            _series.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>A finished sign-in: an access token valid for an hour and a refresh token, which the connection then holds.</summary>
        public (string AccessToken, string RefreshToken) SignIn()
        {
            lock (_refreshTokens)
            {
                var refresh = "refresh-" + Guid.NewGuid().ToString("N");
                _refreshTokens.Add(refresh);
                return (Issue(), refresh);
            }
        }

        /// <summary>Lets every access token given so far lapse, as an hour passing would.</summary>
        public void ExpireAccessTokens()
        {
            lock (_refreshTokens) _accessTokens.Clear();
        }

        /// <summary>Adds a record as Business Central's own pages would, e.g. Add("customers", new { number = "C0001", displayName = "Acme" }).</summary>
        public JObject Add(string list, object record, JObject parent = null, string parentList = null)
        {
            var errors = new List<string>();
            var saved = Save(list, JObject.FromObject(record), null, parent, parentList, errors, true);
            if (saved == null) throw new ArgumentException(string.Join(" ", errors));
            return saved;
        }

        /// <summary>Dates a record's last change, as if it was made then.</summary>
        public static JObject Modified(JObject record, string when)
        {
            record["lastModifiedDateTime"] = when;
            return record;
        }

        public JObject Find(string list, string id) => Entities.ContainsKey(list) ? Store[list].FirstOrDefault(r => string.Equals((string)r["id"], id, StringComparison.OrdinalIgnoreCase)) : null;

        /// <summary>The lines of a record.</summary>
        public List<JObject> LinesOf(string parentList, JObject parent) => Store[Children[parentList]].Where(l => (string)l["_parent"] == (string)parent["id"]).ToList();

        #endregion

        #region Authentication

        private string Issue()
        {
            var token = "access-" + Guid.NewGuid().ToString("N");
            _accessTokens[token] = DateTime.UtcNow.AddHours(1);
            return token;
        }

        private StandInResponse Token(StandInRequest request)
        {
            var form = HttpUtility.ParseQueryString(request.Text);
            if (form["client_id"] != ClientId || form["client_secret"] != ClientSecret)
            {
                return StandInResponse.Json(new JObject { ["error"] = "invalid_client", ["error_description"] = "The client id or secret is not valid." }, 401);
            }
            lock (_refreshTokens)
            {
                if (form["grant_type"] == "authorization_code" && !RedeemSignInCode(form["code"], form["redirect_uri"]))
                {
                    return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "The provided authorization code is not valid: it is unknown, was used or was issued for another redirect URI." }, 400);
                }
                if (form["grant_type"] != "authorization_code" && (form["grant_type"] != "refresh_token" || !_refreshTokens.Remove(form["refresh_token"] ?? "")))
                {
                    return StandInResponse.Json(new JObject { ["error"] = "invalid_grant", ["error_description"] = "The refresh token has expired or is not valid." }, 400);
                }
                var refresh = "refresh-" + Guid.NewGuid().ToString("N");
                _refreshTokens.Add(refresh);
                return StandInResponse.Json(new JObject { ["token_type"] = "Bearer", ["expires_in"] = 3600, ["resource"] = form["resource"], ["access_token"] = Issue(), ["refresh_token"] = refresh });
            }
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (request.Host == LoginHost) return null;
            var header = request.Headers["Authorization"] ?? "";
            lock (_refreshTokens)
            {
                if (header.StartsWith("Bearer ") && _accessTokens.TryGetValue(header.Substring(7), out var expiry) && expiry > DateTime.UtcNow) return null;
            }
            return Error(401, "Unauthorized", "The credentials provided are incorrect");
        }

        private StandInResponse Company(StandInRequest request)
        {
            if (request.Values["environment"] != Environment) return Error(404, "NoEnvironment", $"The environment '{request.Values["environment"]}' does not exist.");
            if (!string.Equals(request.Values["company"], CompanyId, StringComparison.OrdinalIgnoreCase)) return Error(404, "Internal_CompanyNotFound", $"Cannot process the request because the company '{request.Values["company"]}' cannot be found.");
            return Entities.ContainsKey(request.Values["entity"]) ? null : Error(404, "BadRequest_NotFound", $"No HTTP resource was found that matches the request '{request.Values["entity"]}'.");
        }

        #endregion

        #region Reads

        /// <summary>The name of one record of a list, e.g. itemCategories: itemCategory.</summary>
        private static string Singular(string list) => list.EndsWith("ies") ? list.Substring(0, list.Length - 3) + "y" : list.TrimEnd('s');

        private static StandInResponse Error(int status, string code, string message) => StandInResponse.Json(new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } }, status);

        private static StandInResponse NotFound() => Error(404, "BadRequest_NotFound", "The record does not exist.");

        /// <summary>The line of the request: the record childId of the parent's lines.</summary>
        private JObject Line(StandInRequest request)
        {
            var parent = Find(request.Values["entity"], request.Values["id"]);
            var child = request.Values["child"];
            return parent == null || !Children.TryGetValue(request.Values["entity"], out var name) || name != child ? null : Store[child].FirstOrDefault(l => (string)l["_parent"] == (string)parent["id"] && string.Equals((string)l["id"], request.Values["childId"], StringComparison.OrdinalIgnoreCase));
        }

        private StandInResponse Answer(JObject record, StandInRequest request)
        {
            return record == null ? NotFound() : StandInResponse.Json(View(record, request));
        }

        private StandInResponse List(string list, string name, StandInRequest request, JObject parent)
        {
            var entity = request.Values["entity"];
            if (parent == null && list != entity) return NotFound();
            if (parent != null && (!Children.TryGetValue(entity, out var child) || child != list)) return Error(400, "BadRequest_NotFound", $"The entity '{entity}' has no '{list}'.");
            IEnumerable<JObject> records = Store[list].Where(r => parent == null || (string)r["_parent"] == (string)parent["id"]);
            var filter = request.Query["$filter"];
            if (!string.IsNullOrEmpty(filter))
            {
                ODataFilter test;
                try
                {
                    test = new ODataFilter(filter, CommonFields.Concat(Store[list].SelectMany(r => r.Properties().Select(p => p.Name))));
                }
                catch (FormatException ex)
                {
                    return Error(400, "BadRequest", ex.Message);
                }
                records = records.Where(test.Matches).ToList();
            }
            var orderBy = request.Query["$orderby"];
            if (!string.IsNullOrEmpty(orderBy))
            {
                var parts = orderBy.Trim().Split(' ');
                Func<JObject, string> key = r => r[parts[0]] == null ? "" : r[parts[0]].Type == JTokenType.Integer || r[parts[0]].Type == JTokenType.Float ? ((decimal)r[parts[0]]).ToString("000000000000.0000", CultureInfo.InvariantCulture) : (string)r[parts[0]];
                records = parts.Length > 1 && parts[1] == "desc" ? records.OrderByDescending(key, StringComparer.Ordinal) : records.OrderBy(key, StringComparer.Ordinal);
            }
            if (int.TryParse(request.Query["$skip"], out var skip)) records = records.Skip(skip);
            if (int.TryParse(request.Query["$top"], out var top)) records = records.Take(top);
            return StandInResponse.Json(new JObject { ["@odata.context"] = ExternalUrl(request) + "$metadata#" + name, ["value"] = new JArray(records.Select(r => View(r, request))) });
        }

        /// <summary>A record as it is answered: without what the stand-in keeps for itself, with the expansions asked for, cut to the fields selected.</summary>
        private JObject View(JObject record, StandInRequest request)
        {
            var view = new JObject(record.Properties().Where(p => !p.Name.StartsWith("_")).Select(p => new JProperty(p.Name, p.Value.DeepClone())));
            var select = request?.Query["$select"];
            if (!string.IsNullOrEmpty(select))
            {
                var fields = select.Split(',').Select(f => f.Trim()).Concat(new[] { "@odata.etag" }).ToList();
                foreach (var property in view.Properties().ToList().Where(p => !fields.Contains(p.Name))) property.Remove();
            }
            foreach (var name in (request?.Query["$expand"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim()))
            {
                if (Children.ContainsValue(name))
                {
                    view[name] = new JArray(Store[name].Where(l => (string)l["_parent"] == (string)record["id"]).Select(l => View(l, null)));
                    continue;
                }
                var reference = References.FirstOrDefault(f => f.Id == name + "Id" || f.Id == name + "sId");
                var referred = reference.Id == null ? null : Find(reference.List, (string)record[reference.Id]);
                if (referred != null) view[name] = View(referred, null);
            }
            return view;
        }

        #endregion

        #region Writes

        private StandInResponse Create(string list, JObject body, JObject parent, string parentList)
        {
            if (parentList != null && (parent == null || !Children.TryGetValue(parentList, out var child) || child != list)) return parent == null ? NotFound() : Error(400, "BadRequest_NotFound", $"The entity '{parentList}' has no '{list}'.");
            var errors = new List<string>();
            var saved = Save(list, body, null, parent, parentList, errors, false);
            return saved == null ? Error(400, "BadRequest", string.Join(" ", errors)) : StandInResponse.Json(View(saved, null), 201);
        }

        private StandInResponse Update(StandInRequest request, JObject record)
        {
            if (record == null) return NotFound();
            var match = request.Headers["If-Match"];
            if (match != null && match != "*" && match != (string)record["@odata.etag"])
            {
                return Error(412, "Request_EntityChanged", "Another user has already changed the record.");
            }
            var list = request.Values.ContainsKey("childId") ? request.Values["child"] : request.Values["entity"];
            var parentList = request.Values.ContainsKey("childId") ? request.Values["entity"] : null;
            var parent = parentList == null ? null : Find(parentList, request.Values["id"]);
            var errors = new List<string>();
            var saved = Save(list, (JObject)request.Json(), record, parent, parentList, errors, false);
            return saved == null ? Error(400, "BadRequest", string.Join(" ", errors)) : StandInResponse.Json(View(saved, null));
        }

        /// <summary>Checks a record sent and keeps it (a new one, or the changes to one kept); null with the reasons when it is refused.</summary>
        private JObject Save(string list, JObject sent, JObject existing, JObject parent, string parentList, List<string> errors, bool seeding)
        {
            var (key, series) = Entities[list];
            var record = (JObject)(existing ?? new JObject()).DeepClone();
            foreach (var property in sent.Properties().Where(p => p.Name != "id" && p.Name != "@odata.etag" && !p.Name.StartsWith("_")))
            {
                record[property.Name] = property.Value.DeepClone();
            }
            if (parent != null) record["_parent"] = parent["id"];
            if (Posted(list, existing)) errors.Add($"The {Singular(list)} {existing["number"]} is posted and cannot be changed.");
            if (Posted(parentList, parent)) errors.Add($"The document {parent["number"]} is posted and its lines cannot be changed.");
            Refer(record, list.EndsWith("Lines") && list != "journalLines", errors);
            var siblings = Store[list].Where(r => r != existing && (parent == null || (string)r["_parent"] == (string)parent["id"])).ToList();
            if (record[key] == null || (string)record[key] == "")
            {
                if (series != null) record[key] = series + (_series[list] = (_series.TryGetValue(list, out var last) ? last : 1000) + 1);
                else if (key == "sequence" || key == "lineNumber") record[key] = (siblings.Select(s => (int?)s[key]).Max() ?? 0) + 10000;
                else errors.Add($"The field {key} of the {list} must have a value.");
            }
            else if (key == "number" && ((string)record[key]).Length > 20 || key == "code" && ((string)record[key]).Length > 10)
            {
                errors.Add($"The length of the {key} '{record[key]}' is {((string)record[key]).Length}, but it must be less than or equal to {(key == "number" ? 20 : 10)} characters.");
            }
            else if (siblings.Any(r => string.Equals(r[key]?.ToString(), record[key].ToString(), StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add($"The record already exists. Identification fields and values: {key}='{record[key]}'.");
            }
            if (errors.Count > 0) return null;
            if (existing == null)
            {
                // Ids are random but for their first part, which counts up, so records listed by id come in the order they were made.
                record["id"] = $"{System.Threading.Interlocked.Increment(ref _lastId):x8}" + Guid.NewGuid().ToString().Substring(8);
                if (parent == null && Children.ContainsKey(list) && (list.StartsWith("sales") || list.StartsWith("purchase"))) record["status"] = record["status"] ?? "Draft";
                Store[list].Add(record);
            }
            else
            {
                existing.RemoveAll();
                foreach (var property in record.Properties().ToList()) existing[property.Name] = property.Value;
                record = existing;
            }
            record["@odata.etag"] = $"W/\"JzQ0O{System.Threading.Interlocked.Increment(ref _version)}Oyc=\"";
            record["lastModifiedDateTime"] = seeding && sent["lastModifiedDateTime"] != null ? sent["lastModifiedDateTime"] : DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            Amounts(record, parent, parentList);
            return record;
        }

        /// <summary>An invoice or credit memo once posted.</summary>
        private static bool Posted(string list, JObject record) => record != null && (list == "salesInvoices" || list == "salesCreditMemos" || list == "purchaseInvoices") && (string)record["status"] != "Draft";

        /// <summary>Fills the number, code and name of each record referred to by id, and the id of each referred to by number; notes each one that does not exist.</summary>
        private void Refer(JObject record, bool line, List<string> errors)
        {
            foreach (var (idField, list, numberField, nameField) in References)
            {
                var key = Entities[list].Key;
                var id = (string)record[idField];
                var number = numberField == null ? null : (string)record[numberField];
                if (!string.IsNullOrEmpty(id) && id != Guid.Empty.ToString())
                {
                    var referred = Find(list, id);
                    if (referred == null) { errors.Add($"The {Singular(list)} with id {id} does not exist."); continue; }
                    if (numberField != null) record[numberField] = referred[key];
                    if (nameField != null) record[nameField] = referred["displayName"];
                }
                else if (!string.IsNullOrEmpty(number))
                {
                    var referred = Store[list].FirstOrDefault(r => string.Equals((string)r[key], number, StringComparison.OrdinalIgnoreCase));
                    if (referred == null) { errors.Add($"The {Singular(list)} '{number}' does not exist."); continue; }
                    record[idField] = referred["id"];
                    if (nameField != null) record[nameField] = referred["displayName"];
                }
            }
            // A line names its item or account by lineObjectNumber too.
            var objectNumber = (string)record["lineObjectNumber"];
            if (line)
            {
                var type = (string)record["lineType"] ?? (record["accountId"] != null ? "Account" : "Item");
                var list = type == "Account" ? "accounts" : "items";
                var referred = record[type == "Account" ? "accountId" : "itemId"] is JToken id && id.Type == JTokenType.String ? Find(list, (string)id) : objectNumber == null ? null : Store[list].FirstOrDefault(r => (string)r["number"] == objectNumber);
                if (referred == null && objectNumber != null) errors.Add($"The {type.ToLowerInvariant()} '{objectNumber}' does not exist.");
                if (referred != null)
                {
                    record["lineType"] = type;
                    record[type == "Account" ? "accountId" : "itemId"] = referred["id"];
                    record["lineObjectNumber"] = referred["number"];
                    record["description"] = record["description"] ?? referred["displayName"];
                }
            }
        }

        /// <summary>A line's amount is its quantity at its price; a document's total is the sum of its lines.</summary>
        private void Amounts(JObject record, JObject parent, string parentList)
        {
            if (parent != null && parentList != "journals" && parentList != "customers" && parentList != "vendors" && parentList != "items")
            {
                var price = (decimal?)record["unitPrice"] ?? (decimal?)record["directUnitCost"] ?? (decimal?)record["unitCost"] ?? 0m;
                record["amountExcludingTax"] = ((decimal?)record["quantity"] ?? 0m) * price;
                parent["totalAmountExcludingTax"] = LinesOf(parentList, parent).Sum(l => (decimal?)l["amountExcludingTax"] ?? 0m);
            }
        }

        /// <summary>The bound actions: post a document (it must have lines) or a journal (its lines must balance), send a document, or both.</summary>
        private StandInResponse Act(string list, JObject record, string action)
        {
            if (record == null) return NotFound();
            if (action == "shipAndInvoice" && list == "salesOrders" || action == "receiveAndInvoice" && list == "purchaseOrders")
            {
                return Fulfil(list, record);
            }
            var canPost = list == "salesInvoices" || list == "salesCreditMemos" || list == "purchaseInvoices" || list == "journals";
            var canSend = list == "salesInvoices" || list == "salesCreditMemos" || list == "salesQuotes";
            if (!(action == "post" && canPost || action == "send" && canSend || action == "postAndSend" && canPost && canSend))
            {
                return Error(400, "BadRequest_MethodNotFound", $"The action '{action}' is not found on '{list}'.");
            }
            var lines = LinesOf(list, record);
            if (action != "send" || (string)record["status"] == "Draft" && list != "salesQuotes")
            {
                if (lines.Count == 0) return Error(400, "Application_DialogException", "There is nothing to post.");
                if ((string)record["status"] != null && (string)record["status"] != "Draft") return Error(400, "Application_DialogException", $"The {Singular(list)} {record["number"]} is already posted.");
                if (list == "journals")
                {
                    var total = lines.Sum(l => (decimal?)l["amount"] ?? 0m);
                    if (total != 0 && record["balancingAccountId"] == null) return Error(400, "Application_DialogException", $"The journal lines do not balance: they add up to {total.ToString(CultureInfo.InvariantCulture)}.");
                    foreach (var line in lines)
                    {
                        Store["generalLedgerEntries"].Add(new JObject { ["id"] = Guid.NewGuid().ToString(), ["accountNumber"] = line["accountNumber"], ["postingDate"] = line["postingDate"], ["documentNumber"] = line["documentNumber"], ["description"] = line["description"], ["amount"] = line["amount"] });
                        Store["journalLines"].Remove(line);
                    }
                }
                else
                {
                    record["status"] = "Open";
                }
            }
            if (action != "post")
            {
                if (list == "salesQuotes") record["status"] = "Sent";
                Store["sentDocuments"].Add(new JObject { ["list"] = list, ["number"] = record["number"], ["customerNumber"] = record["customerNumber"] });
            }
            record["lastModifiedDateTime"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            return new StandInResponse { Status = 204 };
        }

        /// <summary>Ships (receives) and invoices an order in full: a posted shipment (receipt) and a posted invoice are made from it with its lines, and the order is gone.</summary>
        private StandInResponse Fulfil(string list, JObject order)
        {
            var lines = LinesOf(list, order);
            if (lines.Count == 0) return Error(400, "Application_DialogException", "There is nothing to post.");
            var sales = list == "salesOrders";
            foreach (var (documents, documentLines) in sales ? new[] { ("salesShipments", "salesShipmentLines"), ("salesInvoices", "salesInvoiceLines") } : new[] { ("purchaseReceipts", "purchaseReceiptLines"), ("purchaseInvoices", "purchaseInvoiceLines") })
            {
                var header = new JObject(order.Properties().Where(p => !new[] { "id", "number", "status", "@odata.etag", "lastModifiedDateTime", "totalAmountExcludingTax" }.Contains(p.Name)).Select(p => new JProperty(p.Name, p.Value.DeepClone())));
                if (sales) header["orderNumber"] = order["number"];
                var document = Add(documents, header);
                foreach (var line in lines)
                {
                    Add(documentLines, new JObject(line.Properties().Where(p => !new[] { "id", "_parent", "@odata.etag", "lastModifiedDateTime", "amountExcludingTax" }.Contains(p.Name)).Select(p => new JProperty(p.Name, p.Value.DeepClone()))), document, documents);
                }
                if (documents.EndsWith("Invoices")) document["status"] = "Open";
            }
            lines.ForEach(l => Store[Children[list]].Remove(l));
            Store[list].Remove(order);
            return new StandInResponse { Status = 204 };
        }

        #endregion
    }
}
