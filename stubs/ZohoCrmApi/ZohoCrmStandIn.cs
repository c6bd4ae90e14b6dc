// Stands in for Zoho CRM's XML API of one organisation (https://crm.zoho.com/crm/private/xml/
// <Module>/<method>) and the authorization-token service of its accounts host
// (https://accounts.zoho.com/apiauthtoken/nb/create), served through /etc/hosts names for
// 127.0.0.1. It answers the calls the Zoho CRM connector makes: getRecords and searchRecords (paged
// by index, since a modified time, with criteria), getRecordById, getRelatedRecords, insertRecords
// and updateRecords. A record is kept as its fields (FL val="name") in one list per module, its id
// field (e.g. ACCOUNTID) first. Writes are checked for mandatory fields, duplicates and lookups to
// records that do not exist. Tokens are issued for the one user's email address and password; a
// call with an unknown or expired token gets the invalid-ticket error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ZohoCrmApi
{
    public class ZohoCrmStandIn : StandInServer
    {
        public const string CrmHost = "crm.zoho.com";
        public const string AccountsHost = "accounts.zoho.com";
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        private static readonly string[] Modules = { "Accounts", "Calls", "Campaigns", "Cases", "Contacts", "Events", "Invoices", "Leads", "Potentials", "PriceBooks", "Products", "PurchaseOrders", "Quotes", "SalesOrders", "Solutions", "Tasks", "Vendors" };

        private static readonly Dictionary<string, string[]> Mandatory = new Dictionary<string, string[]>
        {
            ["Accounts"] = new[] { "Account Name" }, ["Contacts"] = new[] { "Last Name" }, ["Leads"] = new[] { "Last Name", "Company" }
        };

        /// <summary>The field that makes a record a duplicate of another of its module.</summary>
        private static readonly Dictionary<string, string> Unique = new Dictionary<string, string>
        {
            ["Accounts"] = "Account Name", ["Contacts"] = "Email", ["Leads"] = "Email"
        };

        private readonly HashSet<string> _tokens = new HashSet<string>();

        public string Email { get; }
        public string Password { get; }

        public ZohoCrmStandIn(string email, string password)
        {
            Email = email;
            Password = password;

            Route("GET", "/apiauthtoken/nb/create", CreateToken);
            Route("GET", "/crm/private/xml/{module}/getRecords", r => List(r, false));
            Route("GET", "/crm/private/xml/{module}/searchRecords", r => List(r, true));
            Route("GET", "/crm/private/xml/{module}/getRecordById", GetById);
            Route("GET", "/crm/private/xml/{module}/getRelatedRecords", Related);
            Route("POST", "/crm/private/xml/{module}/insertRecords", Insert);
            Route("POST", "/crm/private/xml/{module}/updateRecords", Update);
            Start(CrmHost, AccountsHost);
        }

        #region Seeding

        /// <summary>Empties every module, forgets the requests and the tokens.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_tokens) _tokens.Clear();
        }

        /// <summary>Ends a token, as when it expires or the user removes it.</summary>
        public void Expire(string token)
        {
            lock (_tokens) _tokens.Remove(token);
        }

        /// <summary>Creates a record as Zoho's own screens do, last modified at the time given (UTC).</summary>
        public JObject Add(string module, object fields, DateTime modified)
        {
            var record = New(module);
            foreach (var field in JObject.FromObject(fields).Properties())
            {
                record[field.Name.Replace('_', ' ')] = field.Value;
            }
            record["Created Time"] = record["Modified Time"] = modified.ToString(TimeFormat, CultureInfo.InvariantCulture);
            return record;
        }

        /// <summary>The id field of a module's records, e.g. ACCOUNTID for Accounts.</summary>
        public static string IdField(string module) => module.Substring(0, module.Length - 1).ToUpperInvariant() + "ID";

        public JObject Find(string module, string id) => Store[module].FirstOrDefault(r => (string)r[IdField(module)] == id);

        private JObject New(string module)
        {
            var record = new JObject { [IdField(module)] = (2000000000000 + Store.NextId()).ToString() };
            Store[module].Add(record);
            return record;
        }

        #endregion

        #region Tokens

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            if (!request.Path.StartsWith("/crm/")) return null;
            lock (_tokens)
            {
                return _tokens.Contains(request.Query["authtoken"] ?? "") && request.Query["scope"] == "crmapi" ? null : Error(request, "4834", "Invalid Ticket Id");
            }
        }

        /// <summary>Issues a token for the user's email address and password, answered in lines of NAME=value.</summary>
        private StandInResponse CreateToken(StandInRequest request)
        {
            var lines = new StringBuilder("#\n#" + DateTime.UtcNow.ToString("R") + "\n");
            if (request.Query["SCOPE"] != "ZohoCRM/crmapi")
            {
                lines.Append("CAUSE=INVALID_SCOPE\nRESULT=FALSE\n");
            }
            else if (!string.Equals(request.Query["EMAIL_ID"], Email, StringComparison.OrdinalIgnoreCase))
            {
                lines.Append("CAUSE=NO_SUCH_USER\nRESULT=FALSE\n");
            }
            else if (request.Query["PASSWORD"] != Password)
            {
                lines.Append("CAUSE=INVALID_PASSWORD\nRESULT=FALSE\n");
            }
            else
            {
                var token = Guid.NewGuid().ToString("N");
                lock (_tokens) _tokens.Add(token);
                lines.Append("AUTHTOKEN=" + token + "\nRESULT=TRUE\n");
            }
            return new StandInResponse { Content = Encoding.UTF8.GetBytes(lines.ToString()), ContentType = "text/plain;charset=UTF-8" };
        }

        #endregion

        #region Reads

        private StandInResponse List(StandInRequest request, bool search)
        {
            var module = request.Values["module"];
            if (!Modules.Contains(module)) return Error(request, "4600", $"Unknown module {module}");
            IEnumerable<JObject> records = Store[module];
            if (request.Query["lastModifiedTime"] != null)
            {
                if (!DateTime.TryParseExact(request.Query["lastModifiedTime"], TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var since))
                {
                    return Error(request, "4600", "lastModifiedTime is not a time of the form " + TimeFormat);
                }
                records = records.Where(r => Modified(r) >= since);
            }
            if (search)
            {
                Func<JObject, bool> criteria;
                try
                {
                    var position = 0;
                    var text = request.Query["criteria"] ?? "";
                    criteria = Expression(text, ref position);
                    if (position != text.Length) throw new FormatException("unexpected text at " + position);
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentOutOfRangeException || ex is IndexOutOfRangeException)
                {
                    return Error(request, "4832", "The criteria could not be read: " + ex.Message);
                }
                records = records.Where(criteria);
            }
            var from = int.Parse(request.Query["fromIndex"] ?? "1");
            var to = int.Parse(request.Query["toIndex"] ?? "20");
            return Records(request, module, records.Skip(from - 1).Take(to - from + 1));
        }

        private StandInResponse GetById(StandInRequest request)
        {
            var module = request.Values["module"];
            var ids = (request.Query["idlist"] ?? request.Query["id"] ?? "").Split(';');
            return Records(request, module, ids.Select(id => Find(module, id)).Where(r => r != null));
        }

        /// <summary>The records of the module whose lookup field holds the id of the parent record.</summary>
        private StandInResponse Related(StandInRequest request)
        {
            var module = request.Values["module"];
            var parentModule = request.Query["parentModule"];
            if (!Modules.Contains(module) || !Modules.Contains(parentModule)) return Error(request, "4600", "Unknown module");
            if (Find(parentModule, request.Query["id"]) == null) return Error(request, "4103", $"No {parentModule} record with id {request.Query["id"]}");
            var lookup = IdField(parentModule);
            return Records(request, module, Store[module].Where(r => (string)r[lookup] == request.Query["id"]));
        }

        private static DateTime Modified(JObject record) => DateTime.ParseExact((string)record["Modified Time"], TimeFormat, CultureInfo.InvariantCulture);

        private static Func<JObject, bool> Expression(string text, ref int position)
        {
            var result = Condition(text, ref position);
            while (position < text.Length && text[position] != ')')
            {
                var and = string.Compare(text, position, "AND", 0, 3, StringComparison.OrdinalIgnoreCase) == 0;
                if (!and && string.Compare(text, position, "OR", 0, 2, StringComparison.OrdinalIgnoreCase) != 0) throw new FormatException("AND or OR expected at " + position);
                position += and ? 3 : 2;
                var left = result;
                var right = Condition(text, ref position);
                result = and ? (Func<JObject, bool>)(r => left(r) && right(r)) : r => left(r) || right(r);
            }
            return result;
        }

        /// <summary>(expression) or (Field Name:value); the value is matched without regard to case.</summary>
        private static Func<JObject, bool> Condition(string text, ref int position)
        {
            if (text[position] != '(') throw new FormatException("( expected at " + position);
            position++;
            Func<JObject, bool> result;
            if (text[position] == '(')
            {
                result = Expression(text, ref position);
            }
            else
            {
                var end = text.IndexOf(')', position);
                var condition = text.Substring(position, end - position);
                var colon = condition.IndexOf(':');
                if (colon < 1) throw new FormatException("Field:value expected at " + position);
                var field = condition.Substring(0, colon);
                var value = condition.Substring(colon + 1);
                result = r => string.Equals((string)r[field], value, StringComparison.OrdinalIgnoreCase);
                position = end;
            }
            if (text[position] != ')') throw new FormatException(") expected at " + position);
            position++;
            return result;
        }

        #endregion

        #region Writes

        private StandInResponse Insert(StandInRequest request)
        {
            var module = request.Values["module"];
            if (!Read(request, module, out var fields, out var refused)) return refused;
            var missing = Mandatory.TryGetValue(module, out var names) ? names.FirstOrDefault(n => string.IsNullOrEmpty((string)fields[n])) : null;
            if (missing != null) return Error(request, "4401", $"The mandatory field '{missing}' has no value.");
            if (request.Query["duplicateCheck"] == "1" && Unique.TryGetValue(module, out var unique) && !string.IsNullOrEmpty((string)fields[unique])
                && Store[module].Any(r => string.Equals((string)r[unique], (string)fields[unique], StringComparison.OrdinalIgnoreCase)))
            {
                return Error(request, "4805", $"A record with the {unique} '{fields[unique]}' already exists.");
            }
            var record = New(module);
            record.Merge(fields);
            record["Created Time"] = record["Modified Time"] = DateTime.UtcNow.ToString(TimeFormat, CultureInfo.InvariantCulture);
            return Written(request, "Record(s) added successfully", module, record);
        }

        private StandInResponse Update(StandInRequest request)
        {
            var module = request.Values["module"];
            var record = Modules.Contains(module) ? Find(module, request.Query["id"]) : null;
            if (record == null) return Error(request, "4103", $"No {module} record with id {request.Query["id"]}");
            if (!Read(request, module, out var fields, out var refused)) return refused;
            var emptied = Mandatory.TryGetValue(module, out var names) ? names.FirstOrDefault(n => fields[n] != null && string.IsNullOrEmpty((string)fields[n])) : null;
            if (emptied != null) return Error(request, "4401", $"The mandatory field '{emptied}' has no value.");
            record.Merge(fields);
            record["Modified Time"] = DateTime.UtcNow.ToString(TimeFormat, CultureInfo.InvariantCulture);
            return Written(request, "Record(s) updated successfully", module, record);
        }

        /// <summary>The fields of the one row in the xmlData form field, without the record's own id; lookups must name records that exist.</summary>
        private bool Read(StandInRequest request, string module, out JObject fields, out StandInResponse refused)
        {
            fields = new JObject();
            refused = null;
            XElement data;
            try
            {
                data = XElement.Parse(HttpUtility.ParseQueryString(request.Text)["xmlData"] ?? "");
            }
            catch (System.Xml.XmlException ex)
            {
                refused = Error(request, "4835", "xmlData is not XML: " + ex.Message);
                return false;
            }
            var row = data.Elements("row").FirstOrDefault();
            if (!Modules.Contains(module) || data.Name != module || row == null)
            {
                refused = Error(request, "4600", $"xmlData must hold a row of {module}.");
                return false;
            }
            foreach (var field in row.Elements("FL"))
            {
                var name = (string)field.Attribute("val");
                if (name == IdField(module)) continue;
                var lookup = Modules.FirstOrDefault(m => IdField(m) == name);
                if (lookup != null && !string.IsNullOrEmpty(field.Value) && Find(lookup, field.Value) == null)
                {
                    refused = Error(request, "4103", $"No {lookup} record with id {field.Value} for {name}.");
                    return false;
                }
                fields[name] = field.Value;
            }
            return true;
        }

        private static StandInResponse Written(StandInRequest request, string message, string module, JObject record)
        {
            return Xml(Response(request, new XElement("result", new XElement("message", message), new XElement("recorddetail",
                Field("Id", (string)record[IdField(module)]), Field("Created Time", (string)record["Created Time"]), Field("Modified Time", (string)record["Modified Time"])))));
        }

        #endregion

        #region Answers

        private static StandInResponse Records(StandInRequest request, string module, IEnumerable<JObject> records)
        {
            var rows = records.Select((r, i) => new XElement("row", new XAttribute("no", i + 1), r.Properties().Select(p => Field(p.Name, (string)p.Value)))).ToList();
            if (rows.Count == 0)
            {
                return Xml(Response(request, new XElement("nodata", new XElement("code", "4422"), new XElement("message", "There is no data to show"))));
            }
            return Xml(Response(request, new XElement("result", new XElement(module, rows))));
        }

        private static XElement Field(string name, string value) => new XElement("FL", new XAttribute("val", name), value);

        private static XElement Response(StandInRequest request, XElement content) => new XElement("response", new XAttribute("uri", request.Path), content);

        private static StandInResponse Error(StandInRequest request, string code, string message)
        {
            return Xml(Response(request, new XElement("error", new XElement("code", code), new XElement("message", message))));
        }

        /// <summary>Errors too are answered with status 200, in the XML.</summary>
        private static StandInResponse Xml(XElement response)
        {
            return new StandInResponse { Content = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "UTF-8", null), response).Declaration + response.ToString()), ContentType = "text/xml;charset=UTF-8" };
        }

        #endregion
    }
}
