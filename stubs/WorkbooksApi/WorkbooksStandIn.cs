// Stands in for the Workbooks CRM API of one account (https://secure.workbooks.com) for the calls
// the Workbooks connector makes: reads of an endpoint's records (<endpoint>.api with the _ff[],
// _ft[] and _fc[] filters, _sort, _dir, _start, _limit, _select_columns[] and the date format of
// the answer) and batches of CREATE and UPDATE objects posted to it. Each endpoint has its fields;
// a batch is checked whole (unknown fields, required fields, unknown ids, stale lock versions) and
// either applied whole or refused with what was wrong with each object. A wrong API key gets 401.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace WorkbooksApi
{
    public class WorkbooksStandIn : StandInServer
    {
        public const string Host = "secure.workbooks.com";
        private static readonly string[] Kept = { "id", "lock_version", "created_at", "updated_at" };

        private readonly Dictionary<string, Tuple<string[], string[]>> _endpoints = new Dictionary<string, Tuple<string[], string[]>>();

        public string ApiKey { get; set; }

        public WorkbooksStandIn(string apiKey)
        {
            ApiKey = apiKey;
            Route("GET", "/{area}/{name}.api", Read);
            Route("POST", "/{area}/{name}.api", Batch);
            Start(Host);
        }

        /// <summary>Empties every endpoint and forgets their fields and the requests received.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
            _endpoints.Clear();
        }

        /// <summary>An endpoint (e.g. crm/organisations) with the fields it requires and the others it takes.</summary>
        public void Define(string endpoint, string[] required, params string[] optional)
        {
            _endpoints[endpoint] = Tuple.Create(required, required.Concat(optional).Concat(Kept).ToArray());
        }

        /// <summary>A record as if it had been created earlier.</summary>
        public JObject Add(string endpoint, JObject record)
        {
            record["lock_version"] = 0;
            return Store.Add(endpoint, record);
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            return request.Query["api_key"] == ApiKey ? null
                : StandInResponse.Json(new JObject { ["success"] = false, ["errors"] = new JArray("Authentication failed: the API key is not valid.") }, 401);
        }

        private static StandInResponse Answer(JObject response, JArray information = null)
        {
            var body = new JObject { ["response"] = response };
            if (information != null) body["affected_object_information"] = information;
            return StandInResponse.Json(body);
        }

        private static StandInResponse Failure(string message) => Answer(new JObject { ["success"] = false, ["failures"] = new JArray(message) });

        private StandInResponse Read(StandInRequest request)
        {
            var endpoint = request.Values["area"] + "/" + request.Values["name"];
            if (!_endpoints.TryGetValue(endpoint, out var definition)) return StandInResponse.Json(new JObject { ["success"] = false, ["errors"] = new JArray($"No such endpoint: {endpoint}") }, 404);
            string[] Values(string name) => request.Query.GetValues(name) ?? new string[0];
            var fields = Values("_ff[]");
            var comparisons = Values("_ft[]");
            var values = Values("_fc[]");
            if (fields.Length != comparisons.Length || fields.Length != values.Length) return Failure("The filter fields, comparisons and values (_ff[], _ft[], _fc[]) must be as many.");
            IEnumerable<JObject> records = Store[endpoint];
            for (var i = 0; i < fields.Length; i++)
            {
                if (!definition.Item2.Contains(fields[i])) return Failure($"Unknown field '{fields[i]}' for {endpoint}.");
                var field = fields[i];
                var comparison = comparisons[i];
                var value = values[i];
                if (Compare(null, comparison, value) == null) return Failure($"Unknown comparison '{comparison}'.");
                records = records.Where(r => Compare(r[field]?.Type == JTokenType.Null ? null : (string)r[field], comparison, value) == true).ToList();
            }
            var sort = request.Query["_sort"] ?? "id";
            var ordered = records.OrderBy(r => r[sort]?.Type == JTokenType.Integer ? ((long)r[sort]).ToString("D20") : (string)r[sort], StringComparer.Ordinal).ToList();
            if ((request.Query["_dir"] ?? "ASC").ToUpperInvariant() == "DESC") ordered.Reverse();
            var start = int.TryParse(request.Query["_start"], out var s) ? s : 0;
            var limit = int.TryParse(request.Query["_limit"], out var l) ? l : 100;
            var columns = Values("_select_columns[]");
            var format = request.Query["_json_output_datetime_format"];
            var data = new JArray(ordered.Skip(start).Take(limit).Select(r =>
            {
                var row = new JObject();
                foreach (var property in r.Properties().Where(p => columns.Length == 0 || columns.Contains(p.Name)))
                {
                    row[property.Name] = (property.Name == "created_at" || property.Name == "updated_at") && format != null
                        ? DateTime.Parse((string)property.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).ToString(Strftime(format), CultureInfo.InvariantCulture)
                        : property.Value.DeepClone();
                }
                return row;
            }));
            return Answer(new JObject { ["success"] = true, ["total"] = ordered.Count, ["data"] = data, ["failures"] = new JArray() });
        }

        private StandInResponse Batch(StandInRequest request)
        {
            var endpoint = request.Values["area"] + "/" + request.Values["name"];
            if (!_endpoints.TryGetValue(endpoint, out var definition)) return StandInResponse.Json(new JObject { ["success"] = false, ["errors"] = new JArray($"No such endpoint: {endpoint}") }, 404);
            var objects = (JArray)request.Json()["objects"];
            var information = new JArray();
            var valid = true;
            foreach (JObject o in objects)
            {
                var errors = new JObject();
                var method = (string)o["method"];
                foreach (var property in o.Properties().Where(p => p.Name != "method" && !definition.Item2.Contains(p.Name)))
                {
                    errors[property.Name] = $"is not a field of {endpoint}";
                }
                if (method == "CREATE")
                {
                    foreach (var name in definition.Item1.Where(n => string.IsNullOrEmpty((string)o[n])))
                    {
                        errors[name] = "can't be blank";
                    }
                }
                else if (method == "UPDATE")
                {
                    var existing = long.TryParse((string)o["id"], out var id) ? Store.Find(endpoint, id) : null;
                    if (existing == null) errors["id"] = $"no {endpoint} record has the id '{o["id"]}'";
                    else if ((string)o["lock_version"] != (string)existing["lock_version"]) errors["lock_version"] = $"is '{o["lock_version"]}' but the record is at version {existing["lock_version"]}: it has been changed since it was read";
                }
                else
                {
                    errors["method"] = $"'{method}' is not a method this API takes";
                }
                valid &= !errors.HasValues;
                information.Add(errors.HasValues ? new JObject { ["success"] = false, ["errors"] = errors } : new JObject { ["success"] = true });
            }
            if (!valid)
            {
                return Answer(new JObject { ["success"] = false, ["errors"] = new JArray("The batch was not processed because some of its objects are not valid.") }, information);
            }
            var affected = new JArray();
            foreach (JObject o in objects)
            {
                var fields = new JObject(o.Properties().Where(p => p.Name != "method" && p.Name != "lock_version"));
                var record = (string)o["method"] == "CREATE"
                    ? Add(endpoint, fields)
                    : Store.Update(Store.Find(endpoint, long.Parse((string)o["id"])), fields);
                if ((string)o["method"] == "UPDATE") record["lock_version"] = (int)record["lock_version"] + 1;
                affected.Add(new JObject { ["id"] = record["id"], ["lock_version"] = record["lock_version"] });
            }
            return Answer(new JObject { ["success"] = true, ["affected_objects"] = affected });
        }

        /// <summary>
        /// Whether a value passes a comparison (ct, eq, gt, blank, ...); null for a comparison the API
        /// does not know. Numbers and dates are compared as such, other text without regard to case.
        /// </summary>
        private static bool? Compare(string actual, string comparison, string operand)
        {
            var text = actual ?? "";
            int Order()
            {
                if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(operand, NumberStyles.Number, CultureInfo.InvariantCulture, out var b)) return a.CompareTo(b);
                if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var da)
                    && DateTime.TryParse(operand, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var db)) return da.CompareTo(db);
                return string.Compare(text, operand, StringComparison.OrdinalIgnoreCase);
            }
            bool Has(string part) => text.IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
            bool Starts(string part) => text.StartsWith(part ?? "", StringComparison.OrdinalIgnoreCase);
            bool True() => text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            switch (comparison)
            {
                case "eq": return Order() == 0;
                case "neq": return Order() != 0;
                case "xeq": return text == operand;
                case "ct": return Has(operand);
                case "nct": return !Has(operand);
                case "bg": return Starts(operand);
                case "nbg": return !Starts(operand);
                case "gt": return Order() > 0;
                case "ge": return Order() >= 0;
                case "lt": return Order() < 0;
                case "le": return Order() <= 0;
                case "blank": case "empty": return text.Trim() == "";
                case "not_blank": case "not_empty": return text.Trim() != "";
                case "null": return actual == null;
                case "not_null": return actual != null;
                case "true": return True();
                case "false": return !True();
                case "not_false": return True() || actual == null;
                default: return null;
            }
        }

        /// <summary>The .NET form of a strftime date format such as %Y-%m-%d %H:%M:%S.</summary>
        private static string Strftime(string format)
        {
            var parts = new Dictionary<char, string> { ['Y'] = "yyyy", ['y'] = "yy", ['m'] = "MM", ['d'] = "dd", ['H'] = "HH", ['M'] = "mm", ['S'] = "ss" };
            var result = "";
            for (var i = 0; i < format.Length; i++)
            {
                if (format[i] == '%' && i + 1 < format.Length && parts.ContainsKey(format[i + 1])) result += parts[format[++i]];
                else result += "'" + format[i] + "'";
            }
            return result;
        }
    }
}
