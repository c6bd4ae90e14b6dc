// Stands in for the SOAP page web services of a Microsoft Dynamics NAV server
// (http://<server>/<instance>/WS/<company>/Page/<page>), for the operations the NAV connector
// calls: ReadMultiple (NAV filter expressions and set size), Create, Update (fields and
// lines by key) and Delete. It signs in one user with HTTP Basic authentication and answers others
// with 401; it serves one company. Each page's records are kept in the store under the page name,
// with a key and number given on create; a sales order's customers and line items must exist, and
// what the server refuses is answered with a SOAP fault. Records are written back with their fields
// in the order of the page's field list, which the test gives as the server's page metadata.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace NavApi
{
    public class NavStandIn : StandInServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string PageNamespace = "urn:microsoft-dynamics-schemas/page/";

        private readonly IDictionary<string, string[]> _fields;
        private readonly Dictionary<string, string> _lineElements = new Dictionary<string, string>();

        public string Company { get; }
        public string UserName { get; }
        public string Password { get; }

        /// <summary>The web services' base URL, as the connection's URL setting holds it.</summary>
        public string BaseUrl => Url + "DynamicsNAV/WS";

        /// <param name="fields">Each record type's fields in the order of its page, e.g. "Customers" → No, Name, ...</param>
        public NavStandIn(string company, string userName, string password, IDictionary<string, string[]> fields)
        {
            Company = company;
            UserName = userName;
            Password = password;
            _fields = fields;
            Route("POST", "/DynamicsNAV/WS/{company}/Page/{page}", Page);
            Start();
        }

        /// <summary>Empties every page and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Adds a record to a page as if it was entered in NAV; it gets a key, and a number when it has none.</summary>
        public JObject Add(string page, JObject record)
        {
            record["Key"] = $"{Store.NextId()};{page}";
            if (record["No"] == null && page != "SalesPrices") record["No"] = Store.NextId().ToString();
            Store[page].Add(record);
            return record;
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(UserName + ":" + Password));
            if (request.Headers["Authorization"] == expected)
            {
                return null;
            }
            var refused = new StandInResponse { Status = 401, Content = new byte[0], ContentType = "text/plain" };
            refused.Headers["WWW-Authenticate"] = "Basic realm=\"NAV\"";
            return refused;
        }

        private StandInResponse Page(StandInRequest request)
        {
            var page = request.Values["page"];
            XNamespace ns = PageNamespace + page.ToLowerInvariant();
            try
            {
                if (request.Values["company"] != Company)
                {
                    throw new NavError($"Cannot open the company {request.Values["company"]}.");
                }
                var operation = XDocument.Parse(request.Text).Root.Element(Soap + "Body").Elements().First();
                var action = (request.Headers["SOAPAction"] ?? "").Trim('"');
                if (operation.Name.Namespace != ns || action != $"{ns.NamespaceName}:{operation.Name.LocalName}")
                {
                    throw new NavError($"The operation {action} is not served by the page {page}.");
                }
                XElement result;
                switch (operation.Name.LocalName)
                {
                    case "ReadMultiple":
                        result = new XElement(ns + "ReadMultiple_Result", ReadMultiple(page, operation).Select(r => Write(ns, page, r)));
                        break;
                    case "Create":
                        result = Write(ns, page, Create(page, operation.Element(ns + page)));
                        break;
                    case "Update":
                        result = Write(ns, page, Update(page, operation.Element(ns + page)));
                        break;
                    case "Delete":
                        result = new XElement(ns + "Delete_Result", Delete(page, (string)operation.Element(ns + "Key")));
                        break;
                    default:
                        throw new NavError($"The operation {operation.Name.LocalName} is not served.");
                }
                return Envelope(new XElement(ns + (operation.Name.LocalName + "_Result"), result), 200);
            }
            catch (NavError ex)
            {
                return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message)), 500);
            }
        }

        private static StandInResponse Envelope(XElement body, int status)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };
        }

        private IEnumerable<JObject> ReadMultiple(string page, XElement operation)
        {
            var ns = operation.Name.Namespace;
            IEnumerable<JObject> records = Store[page].ToList();
            foreach (var filter in operation.Elements(ns + "filter"))
            {
                var field = (string)filter.Element(ns + "Field");
                var criteria = (string)filter.Element(ns + "Criteria") ?? "";
                records = records.Where(r => Matches((string)r[field] ?? "", criteria, field)).ToList();
            }
            var size = (int?)operation.Element(ns + "setSize") ?? 0;
            return size > 0 ? records.Take(size) : records;
        }

        private JObject Create(string page, XElement element)
        {
            var record = Read(page, element);
            if (record["No"] != null && Store[page].Any(r => (string)r["No"] == (string)record["No"]))
            {
                throw new NavError($"The record in table {page} already exists. Identification fields and values: No.='{record["No"]}'");
            }
            Check(page, record, new JObject());
            Add(page, record);
            Lines(record, new JObject());
            Touch(page, record);
            return record;
        }

        private JObject Update(string page, XElement element)
        {
            var changes = Read(page, element);
            var record = Store[page].FirstOrDefault(r => (string)r["Key"] == (string)changes["Key"]);
            if (record == null)
            {
                throw new NavError($"The record in {page} with the key '{changes["Key"]}' does not exist; it may have been changed or deleted by another user.");
            }
            var updated = (JObject)record.DeepClone();
            foreach (var change in changes.Properties().Where(p => p.Value.Type != JTokenType.Array))
            {
                updated[change.Name] = change.Value;
            }
            foreach (var lines in changes.Properties().Where(p => p.Value.Type == JTokenType.Array))
            {
                var kept = updated[lines.Name] as JArray ?? new JArray();
                foreach (JObject line in lines.Value)
                {
                    var existing = kept.OfType<JObject>().FirstOrDefault(l => line["Key"] != null && (string)l["Key"] == (string)line["Key"]);
                    if (existing != null) existing.Merge(line);
                    else kept.Add(line);
                }
                updated[lines.Name] = kept;
            }
            Check(page, updated, record);
            Lines(updated, record);
            Touch(page, updated);
            Store[page][Store[page].IndexOf(record)] = updated;
            return updated;
        }

        private bool Delete(string page, string key)
        {
            var record = Store[page].FirstOrDefault(r => (string)r["Key"] == key);
            if (record == null)
            {
                throw new NavError($"The record in {page} with the key '{key}' does not exist.");
            }
            Store[page].Remove(record);
            return true;
        }

        /// <summary>
        /// What NAV checks and fills in when a customer's or sales order's fields change: the
        /// bill-to (and an order's sell-to) customer must exist, a new sell-to customer brings its
        /// name, address and bill-to customer, and an item line's item must exist.
        /// </summary>
        private void Check(string page, JObject record, JObject before)
        {
            if (page != "SalesOrders" && page != "Customers") return;
            foreach (var field in new[] { "Sell_to_Customer_No", "Bill_to_Customer_No" })
            {
                var no = (string)record[field];
                if (!string.IsNullOrEmpty(no) && !Store["Customers"].Any(c => (string)c["No"] == no))
                {
                    throw new NavError($"The Customer does not exist. Identification fields and values: No.='{no}'");
                }
            }
            var sellTo = (string)record["Sell_to_Customer_No"];
            if (!string.IsNullOrEmpty(sellTo) && sellTo != (string)before["Sell_to_Customer_No"])
            {
                var customer = Store["Customers"].First(c => (string)c["No"] == sellTo);
                record["Sell_to_Customer_Name"] = customer["Name"];
                record["Sell_to_Address"] = customer["Address"];
                record["Sell_to_City"] = customer["City"];
                record["Sell_to_Post_Code"] = customer["Post_Code"];
                var billTo = string.IsNullOrEmpty((string)customer["Bill_to_Customer_No"]) ? customer : Store["Customers"].First(c => (string)c["No"] == (string)customer["Bill_to_Customer_No"]);
                record["Bill_to_Customer_No"] = billTo["No"];
                record["Bill_to_Name"] = billTo["Name"];
            }
            foreach (var line in (record["SalesLines"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var item = (string)line["No"];
                if ((string)line["Type"] == "Item" && !string.IsNullOrEmpty(item) && !Store["Items"].Any(i => (string)i["No"] == item))
                {
                    throw new NavError($"The Item does not exist. Identification fields and values: No.='{item}'");
                }
            }
        }

        /// <summary>New lines get a key, a line number and the document's number.</summary>
        private void Lines(JObject record, JObject before)
        {
            foreach (var lines in record.Properties().Where(p => p.Value.Type == JTokenType.Array).ToList())
            {
                var number = 0;
                foreach (JObject line in lines.Value)
                {
                    if (line["Key"] == null)
                    {
                        number = Math.Max(number, lines.Value.Max(l => (int?)l["Line_No"] ?? 0)) + 10000;
                        line["Key"] = $"{Store.NextId()};{lines.Name}";
                        line["Line_No"] = number.ToString();
                    }
                    line["Document_No"] = record["No"];
                }
            }
        }

        /// <summary>Sets the date of the last change on a page that shows it.</summary>
        private void Touch(string page, JObject record)
        {
            string[] fields;
            if (_fields.TryGetValue(page, out fields) && fields.Contains("Last_Date_Modified"))
            {
                record["Last_Date_Modified"] = DateTime.Today.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>A record as sent: each field as its text, each list of lines as an array.</summary>
        private JObject Read(string page, XElement element)
        {
            var record = new JObject();
            foreach (var field in element.Elements())
            {
                if (field.HasElements)
                {
                    var lines = new JArray();
                    foreach (var line in field.Elements())
                    {
                        _lineElements[page + "." + field.Name.LocalName] = line.Name.LocalName;
                        lines.Add(new JObject(line.Elements().Select(e => new JProperty(e.Name.LocalName, e.Value))));
                    }
                    record[field.Name.LocalName] = lines;
                }
                else
                {
                    record[field.Name.LocalName] = field.Value;
                }
            }
            return record;
        }

        private XElement Write(XNamespace ns, string type, JObject record)
        {
            return new XElement(ns + type, Ordered(type, record).Select(p => p.Value.Type == JTokenType.Array
                ? new XElement(ns + p.Name, p.Value.OfType<JObject>().Select(l => Write(ns, _lineElements[type + "." + p.Name], l)))
                : new XElement(ns + p.Name, (string)p.Value)));
        }

        private IEnumerable<JProperty> Ordered(string type, JObject record)
        {
            string[] fields;
            if (!_fields.TryGetValue(type, out fields)) return record.Properties();
            return record.Properties().Where(p => p.Value.Type != JTokenType.Null).OrderBy(p => Array.IndexOf(fields, p.Name) is int i && i >= 0 ? i : int.MaxValue);
        }

        /// <summary>
        /// A field value against a NAV filter: alternatives split by |, ranges a..b, the operators
        /// = &lt;&gt; &gt; &gt;= &lt; &lt;=, * as a wildcard and @ for ignoring case. Numbers and
        /// dates (the client's MM/dd/yy or yyyy-MM-dd) are compared as such.
        /// </summary>
        private static bool Matches(string value, string criteria, string field)
        {
            return criteria.Split('|').Any(part =>
            {
                var range = part.Split(new[] { ".." }, StringSplitOptions.None);
                if (range.Length == 2)
                {
                    return (range[0] == "" || Compare(value, range[0], field) >= 0) && (range[1] == "" || Compare(value, range[1], field) <= 0);
                }
                foreach (var op in new[] { "<>", ">=", "<=", ">", "<", "=" })
                {
                    if (part.StartsWith(op))
                    {
                        var c = Compare(value, part.Substring(op.Length), field);
                        return op == "<>" ? c != 0 : op == ">=" ? c >= 0 : op == "<=" ? c <= 0 : op == ">" ? c > 0 : op == "<" ? c < 0 : c == 0;
                    }
                }
                var ignoreCase = part.StartsWith("@");
                if (!ignoreCase && !part.Contains("*"))
                {
                    return Compare(value, part, field) == 0;
                }
                var pattern = "^" + System.Text.RegularExpressions.Regex.Escape(ignoreCase ? part.Substring(1) : part).Replace("\\*", ".*") + "$";
                return System.Text.RegularExpressions.Regex.IsMatch(value, pattern, ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None);
            });
        }

        private static int Compare(string value, string criterion, string field)
        {
            decimal a, b;
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out a) && decimal.TryParse(criterion, NumberStyles.Number, CultureInfo.InvariantCulture, out b))
            {
                return a.CompareTo(b);
            }
            DateTime d;
            if (DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                DateTime c;
                if (!DateTime.TryParseExact(criterion, new[] { "MM/dd/yy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out c))
                {
                    throw new NavError($"The filter \"{criterion}\" is not valid for the {field.Replace('_', ' ')} field on the page.");
                }
                return d.CompareTo(c);
            }
            return string.CompareOrdinal(value, criterion);
        }

        private class NavError : Exception
        {
            public NavError(string message) : base(message) { }
        }
    }
}
