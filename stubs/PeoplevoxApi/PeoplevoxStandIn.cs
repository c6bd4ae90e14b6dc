// Stands in for the Peoplevox integration service of one client
// (http://<host>/<client id>/resources/integrationservicev4.asmx, SOAP 1.1, data as CSV), for the
// operations the Peoplevox connector calls: Authenticate (the client id, user name and Base64
// password it is started with; others are refused), and, under a session it issued, GetData and
// GetReportData (a template's or report's records, filtered by the search and filter clauses,
// ordered and paged), GetReportColumns, GetSaveTemplate and SaveData (CSV rows saved by the
// template's key, or deleted, each answered with its line status). The data templates, their
// columns, keys, required columns and references to other templates are given by the test; the
// records are kept in the store under the template's name, one JSON object of column values each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace PeoplevoxApi
{
    public class PeoplevoxStandIn : StandInServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Pvx = "http://www.peoplevox.net/";
        private static readonly string[] DateFormats = { "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "dd/MM/yyyy", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" };

        /// <summary>A data template or report: its columns, the key of its records, what a record needs.</summary>
        public class DataTemplate
        {
            public string Name;
            public string[] Columns;
            public string[] Key = new string[0];
            public string[] Required = new string[0];
            /// <summary>Column → (template, column) that its value must name.</summary>
            public Dictionary<string, Tuple<string, string>> References = new Dictionary<string, Tuple<string, string>>();
            /// <summary>Names a report's filter clause uses for its columns (e.g. D.EndTimestamp).</summary>
            public Dictionary<string, string> FilterNames = new Dictionary<string, string>();
        }

        private readonly Dictionary<string, DataTemplate> _templates = new Dictionary<string, DataTemplate>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _sessions = new HashSet<string>();

        public string ClientId { get; }
        public string UserName { get; }
        public string Password { get; }

        /// <summary>The Website setting of a connection to this client.</summary>
        public string Website => $"{Url}{ClientId}/resources/integrationservicev4.asmx";

        public PeoplevoxStandIn(string clientId, string userName, string password)
        {
            ClientId = clientId;
            UserName = userName;
            Password = password;
            Route("POST", "/{client}/resources/integrationservicev4.asmx", Operation);
            Start();
        }

        /// <summary>Adds a data template (or report) with its columns; key columns identify a record.</summary>
        public DataTemplate Template(string name, string[] columns, string[] key = null, string[] required = null)
        {
            var template = new DataTemplate { Name = name, Columns = columns, Key = key ?? new string[0], Required = required ?? key ?? new string[0] };
            _templates[name] = template;
            return template;
        }

        /// <summary>Empties every template's records and forgets the requests and sessions.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            lock (_sessions) _sessions.Clear();
        }

        /// <summary>Adds a record to a template, as the warehouse would hold it.</summary>
        public JObject Add(string template, params string[] columnValues)
        {
            var record = new JObject();
            for (int i = 0; i + 1 < columnValues.Length; i += 2) record[columnValues[i]] = columnValues[i + 1];
            Store[template].Add(record);
            return record;
        }

        public List<JObject> Records(string template) => Store[template];

        private StandInResponse Operation(StandInRequest request)
        {
            var envelope = XDocument.Parse(request.Text).Root;
            var operation = envelope.Element(Soap + "Body").Elements().First();
            var name = operation.Name.LocalName;
            var action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            if (request.Values["client"] != ClientId || action != "http://www.peoplevox.net/" + name)
            {
                return Fault($"The client '{request.Values["client"]}' or the action '{action}' is not served.");
            }
            XElement result;
            if (name == "Authenticate")
            {
                result = Authenticate(Value(operation, "clientId"), Value(operation, "username"), Value(operation, "password"));
            }
            else
            {
                var session = envelope.Element(Soap + "Header")?.Elements().FirstOrDefault(e => e.Name.LocalName == "UserSessionCredentials");
                bool known;
                lock (_sessions) known = session != null && _sessions.Contains(Value(session, "SessionId") ?? "");
                if (!known || Value(session, "ClientId") != ClientId)
                {
                    result = Response(-1, "The session is not valid; please authenticate.");
                }
                else
                {
                    var parameter = operation.Elements().FirstOrDefault();
                    switch (name)
                    {
                        case "GetData": result = Read(parameter, false); break;
                        case "GetReportData": result = Read(parameter, true); break;
                        case "GetReportColumns":
                        case "GetSaveTemplate": result = Columns((string)parameter); break;
                        case "SaveData": result = SaveData(parameter); break;
                        default: return Fault($"The operation '{name}' is not served.");
                    }
                }
            }
            result.Name = Pvx + (name + "Result");
            return Envelope(new XElement(Pvx + (name + "Response"), result), 200);
        }

        private XElement Authenticate(string clientId, string userName, string password)
        {
            string plain;
            try { plain = Encoding.UTF8.GetString(Convert.FromBase64String(password ?? "")); } catch (FormatException) { plain = null; }
            if (clientId != ClientId || userName != UserName || plain != Password)
            {
                return Response(1, "System : Authentication failed. Invalid client id, username or password.");
            }
            var session = Guid.NewGuid().ToString("N");
            lock (_sessions) _sessions.Add(session);
            return Response(0, $"{ClientId},{session}");
        }

        private XElement Columns(string templateName)
        {
            if (templateName == null || !_templates.TryGetValue(templateName, out var template))
            {
                return Response(1, $"The template '{templateName}' does not exist.");
            }
            return Response(0, Csv(template.Columns, new List<JObject>()));
        }

        /// <summary>A clause or column the template does not have is answered as an error.</summary>
        private XElement Read(XElement request, bool report)
        {
            try
            {
                return GetData(request, report);
            }
            catch (ArgumentException ex)
            {
                return Response(1, ex.Message);
            }
        }

        private XElement GetData(XElement request, bool report)
        {
            var name = Value(request, "TemplateName");
            if (name == null || !_templates.TryGetValue(name, out var template))
            {
                return Response(1, $"The template '{name}' does not exist.");
            }
            IEnumerable<JObject> records = Store[template.Name];
            foreach (var clause in new[] { Value(request, "SearchClause"), report ? Value(request, "FilterClause") : null }.Where(c => !string.IsNullOrWhiteSpace(c)))
            {
                var condition = new ClauseParser(clause, template).Parse();
                records = records.Where(condition);
            }
            var orderBy = report ? Value(request, "OrderBy") : null;
            if (!string.IsNullOrEmpty(orderBy))
            {
                var column = template.Columns.FirstOrDefault(c => Normalise(c) == Normalise(orderBy)) ?? throw new ArgumentException($"The column '{orderBy}' is not in the report.");
                records = records.OrderBy(r => (string)r[column], Comparer<string>.Create(CompareValues));
            }
            var matched = records.ToList();
            int size = int.Parse(Value(request, "ItemsPerPage") ?? "0"), page = Math.Max(1, int.Parse(Value(request, "PageNo") ?? "1"));
            var rows = size > 0 ? matched.Skip((page - 1) * size).Take(size).ToList() : matched;
            var columns = template.Columns;
            var chosen = report ? Value(request, "Columns") : null;
            if (!string.IsNullOrEmpty(chosen))
            {
                columns = chosen.Split(',').Select(c => c.Trim().Trim('[', ']'))
                    .Select(c => template.Columns.FirstOrDefault(t => Normalise(t) == Normalise(c)) ?? throw new ArgumentException($"The column '{c}' is not in the report.")).ToArray();
            }
            return Response(0, Csv(columns, rows), matched.Count);
        }

        private XElement SaveData(XElement request)
        {
            var name = Value(request, "TemplateName");
            if (name == null || !_templates.TryGetValue(name, out var template))
            {
                return Response(1, $"The template '{name}' does not exist.");
            }
            var delete = Value(request, "Action") == "2";
            var rows = ParseCsv(Value(request, "CsvData") ?? "");
            if (rows.Count < 2)
            {
                return Response(1, "No data was provided.");
            }
            // Columns are matched to the template by name; columns the template does not have are not kept.
            var header = rows[0].Select(h => template.Columns.FirstOrDefault(c => Normalise(c) == Normalise(h))).ToArray();
            var statuses = new List<XElement>();
            int saved = 0;
            for (int line = 1; line < rows.Count; line++)
            {
                var record = new JObject();
                for (int i = 0; i < header.Length && i < rows[line].Length; i++)
                {
                    if (header[i] != null) record[header[i]] = rows[line][i];
                }
                var error = Check(template, record, delete);
                var existing = error == null ? Find(template, record) : null;
                if (error == null && delete)
                {
                    if (existing == null) error = $"The record {Describe(template, record)} does not exist.";
                    else Store[template.Name].Remove(existing);
                }
                else if (error == null && existing != null)
                {
                    foreach (var property in record.Properties().Where(p => (string)p.Value != "")) existing[property.Name] = property.Value;
                }
                else if (error == null)
                {
                    foreach (var column in template.Columns.Where(c => record[c] == null)) record[column] = "";
                    Store[template.Name].Add(record);
                }
                if (error == null) saved++;
                statuses.Add(new XElement(Pvx + "IntegrationStatusResponse",
                    new XElement(Pvx + "Reference", template.Key.Length > 0 ? (string)record[template.Key[0]] : null),
                    new XElement(Pvx + "LineNo", line),
                    new XElement(Pvx + "Status", error == null ? "Success" : "Error"),
                    new XElement(Pvx + "Details", error ?? (delete ? "Deleted" : existing != null ? "Updated" : "Created"))));
            }
            var answer = Response(saved == rows.Count - 1 ? 0 : 1, $"{saved} of {rows.Count - 1} records {(delete ? "deleted" : "saved")}", saved);
            answer.Add(new XElement(Pvx + "Statuses", statuses));
            return answer;
        }

        private string Check(DataTemplate template, JObject record, bool delete)
        {
            foreach (var column in delete ? template.Key : template.Required)
            {
                if (string.IsNullOrWhiteSpace((string)record[column])) return $"{column} is required.";
            }
            if (delete) return null;
            foreach (var reference in template.References)
            {
                var value = (string)record[reference.Key];
                if (!string.IsNullOrEmpty(value) && !Store[reference.Value.Item1].Any(r => (string)r[reference.Value.Item2] == value))
                {
                    return $"{reference.Key} '{value}' does not exist.";
                }
            }
            return null;
        }

        private JObject Find(DataTemplate template, JObject record)
        {
            if (template.Key.Length == 0) return null;
            return Store[template.Name].FirstOrDefault(r => template.Key.All(k => string.Equals((string)r[k], (string)record[k], StringComparison.OrdinalIgnoreCase)));
        }

        private static string Describe(DataTemplate template, JObject record) => string.Join("/", template.Key.Select(k => (string)record[k]));

        private static XElement Response(int responseId, string detail, int totalCount = 0)
        {
            return new XElement("Result",
                new XElement(Pvx + "ResponseId", responseId),
                new XElement(Pvx + "TotalCount", totalCount),
                new XElement(Pvx + "Detail", detail));
        }

        private static StandInResponse Fault(string message)
        {
            return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", message)), 500);
        }

        private static StandInResponse Envelope(XElement body, int status)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };
        }

        private static string Value(XElement parent, string name) => (string)parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);

        internal static string Normalise(string name) => new string((name ?? "").Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());

        private static string Csv(string[] columns, List<JObject> records)
        {
            var text = new StringBuilder();
            text.Append(string.Join(",", columns.Select(Quote))).Append("\r\n");
            foreach (var record in records)
            {
                text.Append(string.Join(",", columns.Select(c => Quote((string)record[c] ?? "")))).Append("\r\n");
            }
            return text.ToString();
        }

        private static string Quote(string value) => "\"" + value.Replace("\"", "\"\"") + "\"";

        private static List<string[]> ParseCsv(string csv)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var value = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"') { value.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else value.Append(c);
                }
                else if (c == '"') { quoted = true; any = true; }
                else if (c == ',') { row.Add(value.ToString()); value.Clear(); any = true; }
                else if (c == '\r' || c == '\n')
                {
                    if (any || value.Length > 0) { row.Add(value.ToString()); rows.Add(row.ToArray()); }
                    row = new List<string>(); value.Clear(); any = false;
                }
                else { value.Append(c); any = true; }
            }
            if (any || value.Length > 0) { row.Add(value.ToString()); rows.Add(row.ToArray()); }
            return rows;
        }

        /// <summary>Dates (as the service writes them), then numbers, then text.</summary>
        internal static int CompareValues(string a, string b)
        {
            if (DateTime.TryParseExact(a, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var da) && DateTime.TryParseExact(b, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var db))
                return da.CompareTo(db);
            if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out var na) && decimal.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out var nb))
                return na.CompareTo(nb);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads a search or filter clause: comparisons such as Name.Equals("x"), [Item code] == "x",
        /// !Name.Contains("x") or D.EndTimestamp > DateTime(2024,01,31,10,00,00), joined by AND and
        /// OR (AND first) and grouped in brackets.
        /// </summary>
        private class ClauseParser
        {
            private readonly string _text;
            private readonly DataTemplate _template;
            private int _at;

            public ClauseParser(string text, DataTemplate template)
            {
                _text = text;
                _template = template;
            }

            public Func<JObject, bool> Parse()
            {
                var condition = Or();
                Skip();
                if (_at < _text.Length) throw new ArgumentException($"The clause '{_text}' could not be read at '{_text.Substring(_at)}'.");
                return condition;
            }

            private Func<JObject, bool> Or()
            {
                var left = And();
                while (Word("OR")) { var l = left; var r = And(); left = x => l(x) || r(x); }
                return left;
            }

            private Func<JObject, bool> And()
            {
                var left = Term();
                while (Word("AND")) { var l = left; var r = Term(); left = x => l(x) && r(x); }
                return left;
            }

            private Func<JObject, bool> Term()
            {
                Skip();
                if (Peek('!') && !PeekAt(1, '='))
                {
                    _at++;
                    var inner = Term();
                    return x => !inner(x);
                }
                if (Peek('(') )
                {
                    _at++;
                    var inner = Or();
                    Expect(')');
                    return inner;
                }
                var column = Column();
                Skip();
                if (Peek('.'))
                {
                    _at++;
                    var method = Name();
                    Expect('(');
                    var value = Literal();
                    Expect(')');
                    switch (method)
                    {
                        case "Equals": return x => string.Equals(Get(x, column), value, StringComparison.OrdinalIgnoreCase);
                        case "Contains": return x => Get(x, column).IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
                        case "StartsWith": return x => Get(x, column).StartsWith(value, StringComparison.OrdinalIgnoreCase);
                        case "EndsWith": return x => Get(x, column).EndsWith(value, StringComparison.OrdinalIgnoreCase);
                        default: throw new ArgumentException($"The method '{method}' is not supported in a clause.");
                    }
                }
                var op = new[] { "==", "!=", ">=", "<=", ">", "<" }.FirstOrDefault(o => string.CompareOrdinal(_text, _at, o, 0, o.Length) == 0) ?? throw new ArgumentException($"The clause '{_text}' has no comparison after '{column}'.");
                _at += op.Length;
                var right = Literal();
                switch (op)
                {
                    case "==": return x => CompareValues(Get(x, column), right) == 0;
                    case "!=": return x => CompareValues(Get(x, column), right) != 0;
                    case ">=": return x => CompareValues(Get(x, column), right) >= 0;
                    case "<=": return x => CompareValues(Get(x, column), right) <= 0;
                    case ">": return x => CompareValues(Get(x, column), right) > 0;
                    default: return x => CompareValues(Get(x, column), right) < 0;
                }
            }

            private string Column()
            {
                Skip();
                string name;
                if (Peek('['))
                {
                    var end = _text.IndexOf(']', _at);
                    name = _text.Substring(_at + 1, end - _at - 1);
                    _at = end + 1;
                }
                else
                {
                    // A filter name (e.g. D.EndTimestamp) is taken whole; any other name ends before a dot.
                    name = _template.FilterNames.Keys.Where(k => string.CompareOrdinal(_text, _at, k, 0, k.Length) == 0).OrderByDescending(k => k.Length).FirstOrDefault();
                    if (name == null)
                    {
                        var start = _at;
                        while (_at < _text.Length && (char.IsLetterOrDigit(_text[_at]) || _text[_at] == '_')) _at++;
                        name = _text.Substring(start, _at - start);
                    }
                    else _at += name.Length;
                }
                if (_template.FilterNames.TryGetValue(name, out var alias)) return alias;
                return _template.Columns.FirstOrDefault(c => Normalise(c) == Normalise(name)) ?? throw new ArgumentException($"The field '{name}' is not in the template '{_template.Name}'.");
            }

            private string Literal()
            {
                Skip();
                if (Peek('"'))
                {
                    var value = new StringBuilder();
                    _at++;
                    // A quote within the value is written twice.
                    while (_at < _text.Length && (_text[_at] != '"' || PeekAt(1, '"')))
                    {
                        if (_text[_at] == '"') _at++;
                        value.Append(_text[_at++]);
                    }
                    _at++;
                    return value.ToString();
                }
                var name = Name();
                if (name == "DateTime")
                {
                    Expect('(');
                    var end = _text.IndexOf(')', _at);
                    var parts = _text.Substring(_at, end - _at).Split(',').Select(p => int.Parse(p.Trim())).Concat(new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
                    _at = end + 1;
                    return new DateTime(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]).ToString("dd/MM/yyyy HH:mm:ss");
                }
                return name;
            }

            private string Name()
            {
                Skip();
                var start = _at;
                while (_at < _text.Length && (char.IsLetterOrDigit(_text[_at]) || _text[_at] == '_' || _text[_at] == '-')) _at++;
                return _text.Substring(start, _at - start);
            }

            private bool Word(string word)
            {
                Skip();
                if (string.Compare(_text, _at, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0 && _at + word.Length < _text.Length && char.IsWhiteSpace(_text[_at + word.Length]))
                {
                    _at += word.Length;
                    return true;
                }
                return false;
            }

            private void Expect(char c)
            {
                Skip();
                if (!Peek(c)) throw new ArgumentException($"The clause '{_text}' is missing '{c}'.");
                _at++;
            }

            private bool Peek(char c) => _at < _text.Length && _text[_at] == c;
            private bool PeekAt(int offset, char c) => _at + offset < _text.Length && _text[_at + offset] == c;
            private void Skip() { while (_at < _text.Length && char.IsWhiteSpace(_text[_at])) _at++; }
            private static string Get(JObject record, string column) => (string)record[column] ?? "";
        }
    }
}
