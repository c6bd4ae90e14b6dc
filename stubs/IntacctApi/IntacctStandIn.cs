// Stands in for the Sage Intacct XML API gateway (POST /ia/xml/xmlgw.phtml) of one company at
// https://api.intacct.com, for the functions the connector sends: create, update, query (fields,
// filters, pages), readByQuery, read (by record number) and lookup (the fields of an object). It
// keeps the records it is sent (or seeded with) per object, numbers them, stamps their times (UTC),
// checks required fields, unique ids and references to other records, and answers reads from them.
// The query function answers dates as MM/dd/yyyy; read answers them in the company's date
// preference, which is day-first here (a UK company). A wrong sender or login is refused with the
// API's failure response.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace IntacctApi
{
    public class IntacctStandIn : StandInServer
    {
        public const string Host = "api.intacct.com";

        /// <summary>The API's own timestamp format, in which records keep their times.</summary>
        public const string TimestampFormat = "MM/dd/yyyy HH:mm:ss";

        private static readonly Dictionary<string, string> IdFields = new Dictionary<string, string>
        {
            ["CUSTOMER"] = "CUSTOMERID", ["VENDOR"] = "VENDORID", ["CONTACT"] = "CONTACTNAME", ["ITEM"] = "ITEMID",
            ["SODOCUMENT"] = "DOCID", ["PODOCUMENT"] = "DOCID", ["DEPARTMENT"] = "DEPARTMENTID", ["LOCATION"] = "LOCATIONID", ["WAREHOUSE"] = "WAREHOUSEID"
        };

        private static readonly Dictionary<string, string[]> Required = new Dictionary<string, string[]>
        {
            ["CUSTOMER"] = new[] { "NAME" }, ["VENDOR"] = new[] { "NAME" }, ["CONTACT"] = new[] { "CONTACTNAME", "PRINTAS" },
            ["ITEM"] = new[] { "ITEMID", "NAME", "ITEMTYPE" }, ["SODOCUMENT"] = new[] { "DOCPARID", "CUSTVENDID" }, ["PODOCUMENT"] = new[] { "DOCPARID", "CUSTVENDID" }
        };

        /// <summary>Fields that name another record, which must exist.</summary>
        private static readonly (string Object, string Path, string Target)[] References =
        {
            ("CUSTOMER", "BILLTO/CONTACTNAME", "CONTACT"), ("CUSTOMER", "SHIPTO/CONTACTNAME", "CONTACT"),
            ("VENDOR", "PAYTO/CONTACTNAME", "CONTACT"), ("VENDOR", "RETURNTO/CONTACTNAME", "CONTACT"),
            ("SODOCUMENT", "CUSTVENDID", "CUSTOMER"), ("SODOCUMENT", "SODOCUMENTENTRIES/sodocumententry/ITEMID", "ITEM"),
            ("PODOCUMENT", "CUSTVENDID", "VENDOR"), ("PODOCUMENT", "PODOCUMENTENTRIES/podocumententry/ITEMID", "ITEM")
        };

        private readonly Dictionary<string, List<XElement>> _records = new Dictionary<string, List<XElement>>();

        public string SenderId { get; }
        public string SenderPassword { get; }
        public string CompanyId { get; }
        public string UserId { get; }
        public string UserPassword { get; }

        /// <summary>The company's date preference, which read answers follow.</summary>
        public string ReadDateFormat { get; set; } = "dd/MM/yyyy";

        public IntacctStandIn(string senderId, string senderPassword, string companyId, string userId, string userPassword)
        {
            SenderId = senderId;
            SenderPassword = senderPassword;
            CompanyId = companyId;
            UserId = userId;
            UserPassword = userPassword;
            Route("POST", "/ia/xml/xmlgw.phtml", Gateway);
            Start(Host);
        }

        #region Seeding

        /// <summary>The records of an object, in the order they were created.</summary>
        public List<XElement> Records(string objectName)
        {
            lock (_records)
            {
                if (!_records.TryGetValue(objectName, out var list)) _records[objectName] = list = new List<XElement>();
                return list;
            }
        }

        /// <summary>Forgets every record and request.</summary>
        public void Reset()
        {
            lock (_records) _records.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Adds a record as the company's own screens would, keeping the times it is given.</summary>
        public XElement Add(XElement record)
        {
            if (record.Element("RECORDNO") == null) record.AddFirst(new XElement("RECORDNO", Store.NextId()));
            Stamp(record, DateTime.UtcNow);
            Records(record.Name.LocalName).Add(record);
            return record;
        }

        #endregion

        #region Envelope

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var envelope = XElement.Parse(request.Text);
            var control = envelope.Element("control");
            if ((string)control?.Element("senderid") != SenderId || (string)control?.Element("password") != SenderPassword)
            {
                return Reply(new XElement("response", new XElement("control", new XElement("status", "failure")),
                    Errors("XL03000006", "Incorrect Intacct XML Partner ID or password.")));
            }
            var login = envelope.Element("operation")?.Element("authentication")?.Element("login");
            if ((string)login?.Element("userid") != UserId || (string)login?.Element("companyid") != CompanyId || (string)login?.Element("password") != UserPassword)
            {
                return Reply(new XElement("response", Control(envelope),
                    new XElement("operation", new XElement("authentication", new XElement("status", "failure"), new XElement("userid", (string)login?.Element("userid")), new XElement("companyid", (string)login?.Element("companyid"))),
                        Errors("XL03000006", "Sign-in information is incorrect"))));
            }
            return null;
        }

        private StandInResponse Gateway(StandInRequest request)
        {
            var envelope = XElement.Parse(request.Text);
            var operation = new XElement("operation", new XElement("authentication", new XElement("status", "success"), new XElement("userid", UserId), new XElement("companyid", CompanyId)));
            foreach (var function in envelope.Element("operation").Element("content").Elements("function"))
            {
                var call = function.Elements().First();
                var result = new XElement("result", new XElement("status", "success"), new XElement("function", call.Name.LocalName), new XElement("controlid", (string)function.Attribute("controlid")));
                try
                {
                    lock (_records) result.Add(Run(call));
                }
                catch (RefusedException refused)
                {
                    result.Element("status").Value = "failure";
                    result.Add(new XElement("errormessage", refused.Errors));
                }
                operation.Add(result);
            }
            return Reply(new XElement("response", Control(envelope), operation));
        }

        private static XElement Control(XElement envelope) => new XElement("control", new XElement("status", "success"),
            new XElement("senderid", (string)envelope.Element("control")?.Element("senderid")), new XElement("controlid", (string)envelope.Element("control")?.Element("controlid")),
            new XElement("uniqueid", "false"), new XElement("dtdversion", "3.0"));

        private static StandInResponse Reply(XElement response) => StandInResponse.Json(new JRaw(new XDeclaration("1.0", "UTF-8", null) + response.ToString(SaveOptions.DisableFormatting)));

        private static XElement Errors(string number, string description, string description2 = "") => new XElement("errormessage", Error(number, description, description2));

        private static XElement Error(string number, string description, string description2 = "") => new XElement("error",
            new XElement("errorno", number), new XElement("description", description), new XElement("description2", description2), new XElement("correction", ""));

        private class RefusedException : Exception
        {
            public List<XElement> Errors { get; }

            public RefusedException(params XElement[] errors)
            {
                Errors = errors.ToList();
            }
        }

        #endregion

        #region Functions

        private XElement Run(XElement call)
        {
            switch (call.Name.LocalName)
            {
                case "create": return Create(call.Elements().First());
                case "update": return Update(call.Elements().First());
                case "query": return Query(call);
                case "readByQuery": return ReadByQuery(call);
                case "read": return Read(call);
                case "lookup": return Lookup((string)call.Element("object"));
                default: throw new RefusedException(Error("XL03000009", $"Unknown function {call.Name.LocalName}"));
            }
        }

        private XElement Create(XElement record)
        {
            var objectName = record.Name.LocalName;
            record = new XElement(record);
            var missing = (Required.TryGetValue(objectName, out var required) ? required : new string[0]).Where(f => string.IsNullOrEmpty((string)record.Element(f))).ToList();
            if (missing.Any())
            {
                throw new RefusedException(missing.Select(f => Error("BL34000061", $"Required field {f} is missing", $"A value for {f} must be given to create a {objectName}.")).ToArray());
            }
            var recordNo = Store.NextId();
            if (objectName == "SODOCUMENT" || objectName == "PODOCUMENT")
            {
                if (string.IsNullOrEmpty((string)record.Element("DOCNO"))) SetField(record, "DOCNO", recordNo.ToString());
                SetField(record, "DOCID", $"{(string)record.Element("DOCPARID")}-{(string)record.Element("DOCNO")}");
                var lineNo = 0;
                foreach (var line in Lines(record)) SetField(line, "LINE_NO", (++lineNo).ToString());
            }
            else if ((objectName == "CUSTOMER" || objectName == "VENDOR") && string.IsNullOrEmpty((string)record.Element(IdFields[objectName])))
            {
                SetField(record, IdFields[objectName], $"{objectName.Substring(0, 4)}-{recordNo}");
            }
            if (IdFields.TryGetValue(objectName, out var idField) && Records(objectName).Any(r => (string)r.Element(idField) == (string)record.Element(idField)))
            {
                throw new RefusedException(Error("BL01001973", $"Another {objectName} with the given value(s) {(string)record.Element(idField)} already exists", $"A {objectName} with {idField} {(string)record.Element(idField)} already exists."));
            }
            CheckReferences(record);
            record.AddFirst(new XElement("RECORDNO", recordNo));
            Stamp(record, DateTime.UtcNow);
            Records(objectName).Add(record);
            return Keys(record);
        }

        private XElement Update(XElement changes)
        {
            var objectName = changes.Name.LocalName;
            var idField = IdFields.TryGetValue(objectName, out var id) && changes.Element(id) != null ? id : "RECORDNO";
            var key = (string)changes.Element(idField);
            var record = Records(objectName).FirstOrDefault(r => !string.IsNullOrEmpty(key) && (string)r.Element(idField) == key);
            if (record == null)
            {
                throw new RefusedException(Error("BL01001973", $"Could not find {objectName} record {key}", $"No {objectName} has {idField} '{key}'."));
            }
            var updated = new XElement(record);
            Merge(updated, changes, objectName);
            CheckReferences(updated);
            SetField(updated, "WHENMODIFIED", DateTime.UtcNow.ToString(TimestampFormat, CultureInfo.InvariantCulture));
            record.ReplaceNodes(updated.Nodes());
            return Keys(record);
        }

        /// <summary>Sets the fields sent; a line with a LINE_NO changes that line, one without is added.</summary>
        private static void Merge(XElement record, XElement changes, string objectName)
        {
            foreach (var change in changes.Elements())
            {
                var existing = record.Element(change.Name);
                if (change.Name.LocalName == objectName + "ENTRIES")
                {
                    if (existing == null) record.Add(existing = new XElement(change.Name));
                    foreach (var line in change.Elements())
                    {
                        var target = existing.Elements().FirstOrDefault(l => (string)l.Element("LINE_NO") == (string)line.Element("LINE_NO"));
                        if (line.Element("LINE_NO") != null && target != null)
                        {
                            Merge(target, line, "");
                        }
                        else
                        {
                            var added = new XElement(line);
                            SetField(added, "LINE_NO", (existing.Elements().Count() + 1).ToString());
                            existing.Add(added);
                        }
                    }
                }
                else if (existing != null && existing.HasElements && change.HasElements)
                {
                    Merge(existing, change, "");
                }
                else if (existing != null)
                {
                    existing.ReplaceWith(new XElement(change));
                }
                else
                {
                    record.Add(new XElement(change));
                }
            }
        }

        private void CheckReferences(XElement record)
        {
            var errors = new List<XElement>();
            foreach (var reference in References.Where(r => r.Object == record.Name.LocalName))
            {
                var path = reference.Path.Split('/');
                IEnumerable<XElement> values = new[] { record };
                foreach (var name in path) values = values.Elements(name);
                foreach (var value in values.Select(v => v.Value).Where(v => v.Length > 0).Distinct())
                {
                    if (!Records(reference.Target).Any(r => (string)r.Element(IdFields[reference.Target]) == value))
                    {
                        errors.Add(Error("BL01001973", $"Invalid {path.Last()} {value}", $"{path.Last()} '{value}' of the {record.Name.LocalName} names no {reference.Target}."));
                    }
                }
            }
            if (errors.Any()) throw new RefusedException(errors.ToArray());
        }

        private XElement Query(XElement query)
        {
            var objectName = (string)query.Element("object");
            var fields = query.Element("select")?.Elements("field").Select(f => f.Value).ToList() ?? new List<string>();
            var records = Records(objectName);
            var unsupported = fields.Where(f => records.Any(r => Field(r, f)?.HasElements == true)).ToList();
            if (unsupported.Any())
            {
                // The text carries the arrow escaped, as the API writes it.
                throw new RefusedException(unsupported.Select(f => Error("Query Failed", "", $"The provided field is not supported for querying entity {objectName} =&gt; {f} [Support ID: {Store.NextId()}]")).ToArray());
            }
            var filter = query.Element("filter")?.Elements().FirstOrDefault();
            var matches = records.Where(r => filter == null || Matches(r, filter)).ToList();
            return Page(objectName, matches, (int?)query.Element("offset") ?? 0, (int?)query.Element("pagesize") ?? 100,
                r => new XElement(objectName, fields.Select(f => new XElement(f, Field(r, f)?.Value ?? ""))));
        }

        private XElement ReadByQuery(XElement call)
        {
            var objectName = (string)call.Element("object");
            var fields = ((string)call.Element("fields") ?? "*").Split(',').Select(f => f.Trim()).ToList();
            if (!string.IsNullOrWhiteSpace((string)call.Element("query")))
            {
                throw new RefusedException(Error("BL01001973", "Only an empty query is read here", "readByQuery reads all records of the object."));
            }
            return Page(objectName, Records(objectName), 0, (int?)call.Element("pagesize") ?? 1000,
                r => fields.Contains("*") ? InCompanyDates(r) : new XElement(objectName, fields.Select(f => new XElement(f, Field(r, f)?.Value ?? ""))));
        }

        private XElement Read(XElement call)
        {
            var objectName = (string)call.Element("object");
            var keys = ((string)call.Element("keys") ?? "").Split(',').Where(k => k.Length > 0).ToList();
            var records = keys.Select(k => Records(objectName).FirstOrDefault(r => (string)r.Element("RECORDNO") == k)).Where(r => r != null).ToList();
            return new XElement("data", new XAttribute("listtype", objectName), new XAttribute("count", records.Count), records.Select(InCompanyDates));
        }

        /// <summary>The fields of an object: the record number, times and every field its records hold.</summary>
        private XElement Lookup(string objectName)
        {
            var names = new List<string> { "RECORDNO", "WHENCREATED", "WHENMODIFIED" };
            names.AddRange(Records(objectName).SelectMany(r => r.Elements().Select(e => e.Name.LocalName)).Distinct().Except(names).ToList());
            return new XElement("data", new XAttribute("listtype", "All"), new XAttribute("count", 1),
                new XElement("Type", new XAttribute("Name", objectName), new XAttribute("DocumentType", ""),
                    new XElement("Fields", names.Select(n => new XElement("Field",
                        new XElement("ID", n), new XElement("LABEL", n), new XElement("DESCRIPTION", ""),
                        new XElement("REQUIRED", (Required.TryGetValue(objectName, out var r) && r.Contains(n)).ToString().ToLower()),
                        new XElement("READONLY", (n == "RECORDNO" || n.StartsWith("WHEN") || n == "AUWHENCREATED").ToString().ToLower()),
                        new XElement("DATATYPE", Records(objectName).Any(rec => rec.Element(n)?.HasElements == true) ? "OBJECT" : "TEXT"),
                        new XElement("ISCUSTOM", "false")))),
                    new XElement("Relationships")));
        }

        private static XElement Page(string objectName, List<XElement> records, int offset, int pageSize, Func<XElement, XElement> row)
        {
            var page = records.Skip(offset).Take(pageSize).ToList();
            return new XElement("data", new XAttribute("listtype", objectName), new XAttribute("totalcount", records.Count), new XAttribute("offset", offset),
                new XAttribute("count", page.Count), new XAttribute("numremaining", Math.Max(0, records.Count - offset - page.Count)), page.Select(row));
        }

        #endregion

        #region Fields and filters

        private static IEnumerable<XElement> Lines(XElement record) => record.Elements().Where(e => e.Name.LocalName.EndsWith("ENTRIES")).Elements();

        private static XElement Keys(XElement record)
        {
            var objectName = record.Name.LocalName;
            var key = new XElement(objectName, new XElement(record.Element("RECORDNO")));
            if (IdFields.TryGetValue(objectName, out var idField)) key.Add(new XElement(idField, (string)record.Element(idField)));
            return new XElement("data", new XAttribute("listtype", objectName), new XAttribute("count", 1), key);
        }

        private static void Stamp(XElement record, DateTime now)
        {
            var time = now.ToString(TimestampFormat, CultureInfo.InvariantCulture);
            if (record.Element("WHENCREATED") == null) SetField(record, "WHENCREATED", time);
            if (record.Element("AUWHENCREATED") == null) SetField(record, "AUWHENCREATED", time);
            if (record.Element("WHENMODIFIED") == null) SetField(record, "WHENMODIFIED", time);
        }

        private static void SetField(XElement record, string name, string value)
        {
            if (record.Element(name) == null) record.Add(new XElement(name));
            record.Element(name).Value = value;
        }

        /// <summary>A field by name, or by a dotted path into the record's parts (DISPLAYCONTACT.EMAIL1).</summary>
        private static XElement Field(XElement record, string name)
        {
            var field = record.Element(name);
            foreach (var part in field == null ? name.Split('.') : new string[0])
            {
                record = record?.Element(part);
            }
            return field ?? (name.Contains('.') ? record : null);
        }

        /// <summary>A copy with its dates written in the company's date preference.</summary>
        private XElement InCompanyDates(XElement record)
        {
            var copy = new XElement(record);
            foreach (var leaf in copy.Descendants().Where(e => !e.HasElements))
            {
                if (DateTime.TryParseExact(leaf.Value, TimestampFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
                    leaf.Value = time.ToString(ReadDateFormat + " HH:mm:ss", CultureInfo.InvariantCulture);
                else if (DateTime.TryParseExact(leaf.Value, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    leaf.Value = date.ToString(ReadDateFormat, CultureInfo.InvariantCulture);
            }
            return copy;
        }

        private static bool Matches(XElement record, XElement filter)
        {
            var name = filter.Name.LocalName;
            if (name == "and") return filter.Elements().All(f => Matches(record, f));
            if (name == "or") return filter.Elements().Any(f => Matches(record, f));
            var value = Field(record, (string)filter.Element("field"))?.Value ?? "";
            var values = filter.Elements("value").Select(v => v.Value).ToList();
            switch (name)
            {
                case "equalto": return Compare(value, values[0]) == 0;
                case "notequalto": return Compare(value, values[0]) != 0;
                case "lessthan": return Compare(value, values[0]) < 0;
                case "lessthanorequalto": return Compare(value, values[0]) <= 0;
                case "greaterthan": return Compare(value, values[0]) > 0;
                case "greaterthanorequalto": return Compare(value, values[0]) >= 0;
                case "between": return Compare(value, values[0]) >= 0 && Compare(value, values[1]) <= 0;
                case "in": return values.Any(v => Compare(value, v) == 0);
                case "notin": return !values.Any(v => Compare(value, v) == 0);
                case "like": return Like(value, values[0]);
                case "notlike": return !Like(value, values[0]);
                case "isnull": return value.Length == 0;
                case "isnotnull": return value.Length > 0;
                default: throw new RefusedException(Error("Query Failed", $"Unknown filter {name}"));
            }
        }

        /// <summary>Compares as times, then numbers, then text.</summary>
        private static int Compare(string a, string b)
        {
            var formats = new[] { TimestampFormat, "MM/dd/yyyy" };
            if (DateTime.TryParseExact(a, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var ta) && DateTime.TryParseExact(b, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tb))
                return ta.CompareTo(tb);
            if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out var na) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out var nb))
                return na.CompareTo(nb);
            return string.CompareOrdinal(a, b);
        }

        private static bool Like(string value, string pattern) =>
            Regex.IsMatch(value, "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase);

        #endregion
    }
}
