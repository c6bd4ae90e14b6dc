// Stands in for the VelriRen PSA service of one company, on 127.0.0.1: its REST API (v4_6_release/apis/3.0,
// served over https as the connection's site 127.0.0.1) and its accounting interface
// (services/system_io/GLEntry/GeneralLedger.aspx, plain http on the stand-in's port). The REST API keeps
// the records it is sent under their resource path, answers reads, counts and pages from them, filters
// them by the find conditions (parsed by VelriRen.Apis.FindConditions), applies patches, refuses
// records that lack a required field and refuses a wrong company or member key (401). The accounting
// interface hands out client tokens, checks the login hashed with them, and keeps the GL entries:
// batches them, recreates a batch and records invoice payments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;
using VelriRen.Apis.FindConditions;
using VelriRen.PSA.Common.Expressions;

namespace VelriRenApi
{
    public class VelriRenStandIn : StandInServer
    {
        public const string RestBase = "/v4_6_release/apis/3.0";
        public const string GlPath = "/v4_6_release/services/system_io/GLEntry/GeneralLedger.aspx";
        public const string GlEntries = "gl/entries";

        private readonly string _company, _publicKey, _privateKey, _user, _password;
        private readonly HashSet<string> _tokens = new HashSet<string>();

        /// <summary>The fields each resource (e.g. "company/companies") requires of a new record.</summary>
        public Dictionary<string, string[]> Required { get; } = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public VelriRenStandIn(string company, string publicKey, string privateKey, string user, string password)
        {
            _company = company;
            _publicKey = publicKey;
            _privateKey = privateKey;
            _user = user;
            _password = password;
            var pattern = RestBase;
            for (var depth = 1; depth <= 6; depth++)
            {
                pattern += "/{s" + depth + "}";
                foreach (var method in new[] { "GET", "POST", "PATCH", "PUT", "DELETE" })
                {
                    Route(method, pattern, Rest);
                }
            }
            Route("GET", GlPath, Accounting);
            Route("POST", GlPath, Accounting);
            Start("127.0.0.1");
        }

        /// <summary>The key a resource path is kept under: lower case, without the leading slash.</summary>
        public static string Key(string resource) => resource.Trim('/').ToLowerInvariant();

        /// <summary>Adds a record to a resource as the service would have it, with an id and its _info times.</summary>
        public JObject Add(string resource, object record, string lastUpdated = null)
        {
            var json = JObject.FromObject(record);
            if (json["id"] == null) json["id"] = Store.NextId();
            var now = lastUpdated ?? JsonStore.Now();
            json["_info"] = new JObject { ["lastUpdated"] = now, ["dateEntered"] = now };
            Store[Key(resource)].Add(json);
            return json;
        }

        public void Reset()
        {
            Store.Clear();
            Requests.Clear();
            Required.Clear();
            lock (_tokens) _tokens.Clear();
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith(RestBase + "/", StringComparison.Ordinal))
            {
                return null;
            }
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_company}+{_publicKey}:{_privateKey}"));
            return request.Headers["Authorization"] == expected ? null : Error(401, "Unauthorized", "Invalid company or member API key.");
        }

        private static StandInResponse Error(int status, string code, string message, JArray errors = null)
        {
            var body = new JObject { ["code"] = code, ["message"] = message };
            if (errors != null) body["errors"] = errors;
            return StandInResponse.Json(body, status);
        }

        #region REST API

        private StandInResponse Rest(StandInRequest request)
        {
            var segments = request.Path.Substring(RestBase.Length).Trim('/').Split('/');
            var last = segments.Last();
            long id;
            var isId = long.TryParse(last, out id);
            var parent = Key(string.Join("/", segments.Take(segments.Length - 1)));
            var collection = Key(string.Join("/", segments));

            switch (request.Method)
            {
                case "GET":
                    if (last == "count") return StandInResponse.Json(new JObject { ["count"] = Filter(parent, request).Count });
                    if (isId) return Single(parent, id) is JObject found ? StandInResponse.Json(found) : NotFound(parent, id);
                    return List(collection, request);
                case "POST":
                    return collection == "finance/accounting/batches" ? Export((JObject)request.Json()) : Create(collection, (JObject)request.Json());
                case "PATCH":
                    return isId ? Patch(parent, id, (JArray)request.Json()) : Error(405, "MethodNotAllowed", "PATCH needs a record id.");
                case "PUT":
                    if (!isId || Single(parent, id) == null) return NotFound(parent, id);
                    var replacement = (JObject)request.Json();
                    replacement["id"] = id;
                    replacement["_info"] = Info(Single(parent, id));
                    Store[parent][Store[parent].IndexOf(Single(parent, id))] = replacement;
                    return StandInResponse.Json(replacement);
                default:
                    var record = isId ? Single(parent, id) : null;
                    if (record == null) return NotFound(parent, id);
                    Store[parent].Remove(record);
                    return new StandInResponse { Status = 204, Content = new byte[0] };
            }
        }

        private JObject Single(string collection, long id) => Store[collection].FirstOrDefault(r => (long?)r["id"] == id);

        private static StandInResponse NotFound(string collection, long id) => Error(404, "NotFound", $"The record {id} of {collection} was not found.");

        private static JObject Info(JObject record)
        {
            var now = JsonStore.Now();
            var info = (record?["_info"] as JObject)?.DeepClone() as JObject ?? new JObject { ["dateEntered"] = now };
            info["lastUpdated"] = now;
            return info;
        }

        private StandInResponse Create(string collection, JObject record)
        {
            string[] required;
            if (Required.TryGetValue(collection, out required))
            {
                var missing = required.Where(f => Resolve(record, f) == null || Resolve(record, f).Type == JTokenType.Null || (Resolve(record, f).Type == JTokenType.String && (string)Resolve(record, f) == "")).ToList();
                if (missing.Count > 0)
                {
                    var resource = collection.Split('/').Last();
                    return Error(400, "InvalidObject", $"{resource} object is invalid",
                        new JArray(missing.Select(f => new JObject { ["code"] = "NullValue", ["message"] = $"{f} may not be null.", ["resource"] = resource, ["field"] = f })));
                }
            }
            record["id"] = Store.NextId();
            record["_info"] = Info(null);
            Store[collection].Add(record);
            return StandInResponse.Json(record, 201);
        }

        /// <summary>
        /// Creates an accounting batch of the unposted invoices and expenses named: refuses a batch
        /// identifier already used and ids that are not unposted; takes them off the unposted lists
        /// and answers the batch's GL export.
        /// </summary>
        private StandInResponse Export(JObject request)
        {
            var identifier = (string)request["batchIdentifier"];
            var ids = request["processedRecordIds"].Select(i => (long)i).ToList();
            var invoices = Store["finance/accounting/unpostedinvoices"];
            var expenses = Store["finance/accounting/unpostedexpenses"];
            var errors = new JArray();
            if (Store["finance/accounting/batches"].Any(b => (string)b["batchIdentifier"] == identifier))
            {
                errors.Add(new JObject { ["code"] = "InvalidField", ["message"] = "A record with this name already exists.", ["resource"] = "batch", ["field"] = "batchIdentifier" });
            }
            var unknown = ids.Where(i => !invoices.Concat(expenses).Any(r => (long)r["id"] == i)).ToList();
            if (unknown.Count > 0)
            {
                errors.Add(new JObject { ["code"] = "InvalidField", ["message"] = $"The ids {string.Join(", ", unknown)} are not unposted records.", ["resource"] = "batch", ["field"] = "processedRecordIds" });
            }
            if (errors.Count > 0)
            {
                return Error(400, "InvalidObject", "batch object is invalid", errors);
            }
            var batch = Add("finance/accounting/batches", new { batchIdentifier = identifier, exportInvoicesFlag = request["exportInvoicesFlag"], exportExpensesFlag = request["exportExpensesFlag"], exportProductsFlag = request["exportProductsFlag"], closedFlag = false });
            var postedInvoices = invoices.Where(r => ids.Contains((long)r["id"])).ToList();
            var postedExpenses = expenses.Where(r => ids.Contains((long)r["id"])).ToList();
            postedInvoices.ForEach(r => invoices.Remove(r));
            postedExpenses.ForEach(r => expenses.Remove(r));
            return StandInResponse.Json(new JObject
            {
                ["exportSettings"] = new JObject { ["glBatchID"] = identifier },
                ["transactions"] = new JArray(postedInvoices.Select(r => new JObject { ["id"] = r["id"], ["documentNumber"] = r["invoiceNumber"], ["documentType"] = "IN" })),
                ["expenses"] = new JArray(postedExpenses.Select(r => new JObject { ["id"] = r["id"], ["description"] = r["description"], ["documentDate"] = r["documentDate"], ["member"] = r["member"] })),
                ["purchaseTransactions"] = new JArray(),
                ["adjustmentTransactions"] = new JArray(),
                ["inventoryTransfers"] = new JArray()
            }, 201);
        }

        private StandInResponse Patch(string collection, long id, JArray operations)
        {
            var record = Single(collection, id);
            if (record == null) return NotFound(collection, id);
            foreach (JObject operation in operations)
            {
                var path = ((string)operation["path"]).Trim('/').Split('/');
                JObject target = record;
                foreach (var name in path.Take(path.Length - 1))
                {
                    target = (target[name] as JObject) ?? (JObject)(target[name] = new JObject());
                }
                if (string.Equals((string)operation["op"], "remove", StringComparison.OrdinalIgnoreCase))
                {
                    target.Remove(path.Last());
                }
                else
                {
                    target[path.Last()] = operation["value"]?.DeepClone();
                }
            }
            record["_info"] = Info(record);
            return StandInResponse.Json(record);
        }

        private StandInResponse List(string collection, StandInRequest request)
        {
            List<JObject> records;
            try
            {
                records = Filter(collection, request);
            }
            catch (Exception ex)
            {
                return Error(400, "InvalidFilter", ex.Message);
            }
            var orderBy = request.Query["orderBy"];
            if (!string.IsNullOrEmpty(orderBy))
            {
                var parts = orderBy.Trim().Split(' ');
                Func<JObject, IComparable> key = r => Comparable(Resolve(r, parts[0].Replace('/', '.')));
                records = (parts.Length > 1 && parts[1] == "desc" ? records.OrderByDescending(key) : records.OrderBy(key)).ToList();
            }
            var page = int.Parse(request.Query["page"] ?? "1");
            var pageSize = int.Parse(request.Query["pageSize"] ?? "25");
            var lastPage = Math.Max(1, (records.Count + pageSize - 1) / pageSize);
            var response = StandInResponse.Json(new JArray(records.Skip((page - 1) * pageSize).Take(pageSize)));
            if (lastPage > 1)
            {
                var url = "https://127.0.0.1" + request.Path;
                var links = new List<string>();
                if (page < lastPage) links.Add($"<{url}?page={page + 1}&pageSize={pageSize}>; rel=\"next\"");
                links.Add($"<{url}?page={lastPage}&pageSize={pageSize}>; rel=\"last\"");
                response.Headers["Link"] = string.Join(", ", links);
            }
            return response;
        }

        /// <summary>The records of the collection that meet the request's conditions.</summary>
        private List<JObject> Filter(string collection, StandInRequest request)
        {
            var conditions = request.Query["conditions"];
            if (string.IsNullOrWhiteSpace(conditions))
            {
                return Store[collection].ToList();
            }
            // The API names nested fields with '/', the find conditions with '.'.
            var text = Regex.Replace(conditions, "(\"[^\"]*\")|(?<=\\w)/(?=\\w)", m => m.Groups[1].Success ? m.Value : ".");
            // "in" and "not in" lists, which the find conditions do not have, become "or" and "and" chains.
            text = Regex.Replace(text, @"([\w.@]+)\s+(not\s+)?in\s*\(([^)]*)\)", m => "(" + string.Join(m.Groups[2].Success ? " and " : " or ",
                m.Groups[3].Value.Split(',').Select(v => m.Groups[1].Value + (m.Groups[2].Success ? " != " : " = ") + v.Trim())) + ")", RegexOptions.IgnoreCase);
            var expression = QueryExpressionBuilder.CreateQueryExpressionFor(text);
            return Store[collection].Where(r => Meets(expression, r)).ToList();
        }

        /// <summary>A field of a record by its dotted name; the _info times are found by their own names too.</summary>
        public static JToken Resolve(JObject record, string name)
        {
            JToken token = record;
            foreach (var part in name.Split('.', '/'))
            {
                token = (token as JObject)?.Properties().FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase))?.Value;
            }
            return token ?? record["_info"]?[name];
        }

        private static bool Meets(QueryExpression expression, JObject record)
        {
            if (expression is QueryAndExpression and) return Meets(and.Left, record) && Meets(and.Right, record);
            if (expression is QueryOrExpression or) return Meets(or.Left, record) || Meets(or.Right, record);
            var comparison = (QueryBinaryExpression)expression;
            var field = Resolve(record, ((QueryPropertyExpression)comparison.Left).Name);
            var constant = ((QueryConstantExpression)comparison.Right).Value;
            var value = field == null || field.Type == JTokenType.Null ? null : (object)field;

            if (expression is QueryContainsExpression || expression is QueryNotContainsExpression || expression is QueryLikeExpression || expression is QueryNotLikeExpression)
            {
                var text = value == null ? "" : (string)field;
                var pattern = expression is QueryContainsExpression || expression is QueryNotContainsExpression
                    ? Regex.Escape(constant?.ToString() ?? "")
                    : "^" + Regex.Escape(constant?.ToString() ?? "").Replace("%", ".*").Replace("_", ".") + "$";
                var match = Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase);
                return expression is QueryContainsExpression || expression is QueryLikeExpression ? match : !match;
            }

            int order;
            if (constant == null || value == null)
            {
                order = constant == null && value == null ? 0 : (value == null ? -1 : 1);
            }
            else if (constant is DateTime date)
            {
                order = DateTime.Parse((string)field, CultureInfo.InvariantCulture).CompareTo(date);
            }
            else if (constant is bool flag)
            {
                order = ((bool)field).CompareTo(flag);
            }
            else if (constant is string text)
            {
                order = string.Compare((string)field, text, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                order = ((decimal)field).CompareTo(Convert.ToDecimal(constant, CultureInfo.InvariantCulture));
            }

            if (expression is QueryEqualToExpression) return order == 0;
            if (expression is QueryNotEqualToExpression) return order != 0;
            if (expression is QueryLessThanExpression) return order < 0;
            if (expression is QueryLessThanOrEqualToExpression) return order <= 0;
            if (expression is QueryGreaterThanExpression) return order > 0;
            return order >= 0;
        }

        private static IComparable Comparable(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return "";
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float) return (decimal)token;
            return (string)token;
        }

        #endregion

        #region Accounting interface

        /// <summary>Adds a GL entry (invoice, expense or inventory) that is not yet batched.</summary>
        public JObject AddGlEntry(string type, string documentNumber, decimal amount, string date, int locationId = 1)
        {
            var entry = new JObject
            {
                ["RecID"] = Store.NextId(), ["Type"] = type, ["DocumentNumber"] = documentNumber, ["Amount"] = amount,
                ["Date"] = date, ["LocationID"] = locationId, ["BatchID"] = null, ["Payments"] = new JArray()
            };
            Store[GlEntries].Add(entry);
            return entry;
        }

        private StandInResponse Accounting(StandInRequest request)
        {
            var method = request.Query["method"];
            if (method == "GetClientToken")
            {
                var token = Guid.NewGuid().ToString();
                lock (_tokens) _tokens.Add(token);
                return Xml(new XElement("PsaToken", token));
            }

            var guid = request.Query["guid"] ?? "";
            bool known;
            lock (_tokens) known = _tokens.Contains(guid);
            if (!known || request.Query["company"] != _company || request.Query["username"] != _user || request.Query["password"] != Hash(guid + _password))
            {
                return Xml(new XElement("PsaError", "The login details are not valid."));
            }

            var form = HttpUtility.ParseQueryString(request.Text);
            var parameters = (form["paramList"] ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '_' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            Func<string, string> param = name => parameters.TryGetValue(name, out var value) ? value : "";
            Func<string, List<long>> ids = name => param(name).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
            var entries = Store[GlEntries];

            switch (method)
            {
                case "GetUnpostedInvoices":
                    return Xml(new XElement("PsaData", entries.Where(e => (string)e["Type"] == "Invoice" && e["BatchID"].Type == JTokenType.Null).Select(Entry)));
                case "UpdateBatch":
                {
                    var batch = param("GLBatchID");
                    if (batch == "") return Xml(new XElement("PsaError", "A GL batch id is required."));
                    var listed = ids("GLEntryRecIDList");
                    var unknown = listed.Where(i => !entries.Any(e => (long)e["RecID"] == i && e["BatchID"].Type == JTokenType.Null)).ToList();
                    if (unknown.Count > 0) return Xml(new XElement("PsaError", $"GL entries {string.Join(",", unknown)} are not unposted entries."));
                    var batched = entries.Where(e => e["BatchID"].Type == JTokenType.Null && (listed.Count == 0 || listed.Contains((long)e["RecID"]))).ToList();
                    batched.ForEach(e => e["BatchID"] = batch);
                    return Xml(new XElement("PsaData", new XElement("GLBatch", new XAttribute("GLBatchID", batch), batched.Select(Entry))));
                }
                case "ReCreateBatch":
                {
                    var batch = param("GLBatchID");
                    var inBatch = entries.Where(e => (string)e["BatchID"] == batch).ToList();
                    if (inBatch.Count == 0) return Xml(new XElement("PsaError", $"The GL batch {batch} was not found."));
                    DateTime thru;
                    var hasThru = DateTime.TryParse(param("ThruDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out thru);
                    var owner = param("OwnerLevel");
                    var chosen = inBatch.Where(e =>
                    {
                        var type = (string)e["Type"];
                        var recId = (long)e["RecID"];
                        if (param("Export" + (type == "Invoice" ? "Invoices" : type == "Expense" ? "Expenses" : "Inventory")) != "True") return false;
                        var included = ids("Included" + type + "RecIDs");
                        if (included.Count > 0 && !included.Contains(recId)) return false;
                        if (ids("Excluded" + type + "RecIDs").Contains(recId)) return false;
                        if (hasThru && DateTime.Parse((string)e["Date"], CultureInfo.InvariantCulture) > thru) return false;
                        return owner == "" || owner == "0" || owner == (string)e["LocationID"];
                    });
                    return Xml(new XElement("PsaData", new XElement("GLBatch", new XAttribute("GLBatchID", batch), chosen.Select(Entry))));
                }
                case "UpdateInvoicePayment":
                {
                    var invoice = entries.FirstOrDefault(e => (string)e["Type"] == "Invoice" && (string)e["DocumentNumber"] == param("InvoiceNumber"));
                    if (invoice == null) return Xml(new XElement("PsaData", $"Invoice {param("InvoiceNumber")} was not found."));
                    ((JArray)invoice["Payments"]).Add(new JObject { ["PaidAmount"] = decimal.Parse(param("PaidAmount"), CultureInfo.InvariantCulture), ["DatePaid"] = param("DatePaid") });
                    return Xml(new XElement("PsaData", $"Invoice payment update was successful for invoice {param("InvoiceNumber")}."));
                }
                default:
                    return Xml(new XElement("PsaError", $"The method {method} is not known."));
            }
        }

        private static XElement Entry(JObject e) => new XElement("GLEntry", new XAttribute("RecID", (long)e["RecID"]), new XAttribute("Type", (string)e["Type"]),
            new XAttribute("DocumentNumber", (string)e["DocumentNumber"]), new XAttribute("Amount", (decimal)e["Amount"]), new XAttribute("Date", (string)e["Date"]));

        /// <summary>The password the interface expects: MD5 of the token and the password (UTF-16), in hex.</summary>
        private static string Hash(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.Unicode.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }

        private static StandInResponse Xml(XElement body) => new StandInResponse { Content = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };

        #endregion
    }
}
