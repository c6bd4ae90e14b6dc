// Stands in for no library: the SOQL queries of the Salesforce stand-in. A query of the form
// SELECT fields FROM object [WHERE conditions] [ORDER BY fields [ASC|DESC]] [LIMIT n] [OFFSET n] is
// parsed once and run over the stored records. Conditions compare a field (also Parent.Field, or
// Object.Field) with =, !=, <>, <, <=, >, >=, LIKE, IN (...) and NOT IN (...), joined by AND, OR and
// NOT with parentheses; values are 'strings', numbers, true/false, null and date/time literals.
// Text compares without case, as Salesforce does. COUNT(), COUNT(field), SUM, AVG, MIN and MAX
// (with aliases) give one aggregate row.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace SalesforceApi
{
    public class Soql
    {
        private static readonly Regex TokenPattern = new Regex(@"\s*('(?:[^'\\]|\\.)*'|\d{4}-\d{2}-\d{2}(?:T\d{2}:\d{2}:\d{2}(?:\.\d+)?(?:Z|[+-]\d{2}:?\d{2}))?|-?\d+(?:\.\d+)?|[A-Za-z_][A-Za-z0-9_.]*|!=|<>|>=|<=|[=<>(),])");

        private readonly List<string> _tokens = new List<string>();
        private int _position;

        /// <summary>A selected column: a field path, or an aggregate function of one, with the name it is answered under.</summary>
        public class Column
        {
            public string Path;
            public string Function;
            public string Alias;
        }

        public List<Column> Columns { get; } = new List<Column>();
        public string Object { get; private set; }
        public List<(string Path, bool Descending, bool NullsLast)> OrderBy { get; } = new List<(string, bool, bool)>();
        public int? Limit { get; private set; }
        public int Offset { get; private set; }
        public bool IsAggregate => Columns.Any(c => c.Function != null);
        private Func<JObject, bool> _where = r => true;

        /// <summary>Reads a field of a record by its path (Name, Account.Name), null when absent.</summary>
        public delegate JToken FieldReader(string type, JObject record, string path);

        private FieldReader _read;

        public Soql(string query)
        {
            var at = 0;
            while (at < query.Length)
            {
                var match = TokenPattern.Match(query, at);
                if (!match.Success || match.Index != at)
                {
                    if (query.Substring(at).Trim().Length == 0) break;
                    throw new FormatException($"unexpected token: '{query.Substring(at).Trim().Split(' ')[0]}'");
                }
                _tokens.Add(match.Groups[1].Value);
                at += match.Length;
            }
            Expect("SELECT");
            do
            {
                Columns.Add(ReadColumn());
            } while (Accept(","));
            Expect("FROM");
            Object = Next();
            if (Accept("WHERE"))
            {
                _where = Or();
            }
            if (Accept("ORDER"))
            {
                Expect("BY");
                do
                {
                    var path = Next();
                    var descending = Accept("DESC");
                    if (!descending) Accept("ASC");
                    var nullsLast = descending;
                    if (Accept("NULLS"))
                    {
                        nullsLast = Accept("LAST");
                        if (!nullsLast) Expect("FIRST");
                    }
                    OrderBy.Add((path, descending, nullsLast));
                } while (Accept(","));
            }
            if (Accept("LIMIT")) Limit = int.Parse(Next());
            if (Accept("OFFSET")) Offset = int.Parse(Next());
            if (Peek != null) throw new FormatException($"unexpected token: '{Peek}'");
            for (var i = 0; i < Columns.Count; i++)
            {
                // Salesforce names unaliased aggregates expr0, expr1, ...
                if (Columns[i].Function != null && Columns[i].Alias == null) Columns[i].Alias = "expr" + Columns.Take(i).Count(c => c.Function != null && c.Alias.StartsWith("expr"));
            }
        }

        /// <summary>
        /// The records of the object that match, in order and within the limit; for an aggregate
        /// query, one row of the aggregates. Field paths are read through the reader given.
        /// </summary>
        public List<JObject> Run(IEnumerable<JObject> records, FieldReader read)
        {
            _read = read;
            var found = records.Where(_where).ToList();
            if (IsAggregate)
            {
                var row = new JObject();
                foreach (var column in Columns)
                {
                    row[column.Alias ?? column.Path] = Aggregate(column, found);
                }
                return new List<JObject> { row };
            }
            IEnumerable<JObject> ordered = found;
            if (OrderBy.Count > 0)
            {
                IOrderedEnumerable<JObject> sorted = null;
                foreach (var order in OrderBy)
                {
                    var o = order;
                    Func<JObject, JToken> key = r => _read(Object, r, o.Path);
                    var comparer = Comparer<JToken>.Create((a, b) => CompareForOrder(a, b, o.NullsLast != o.Descending));
                    sorted = sorted == null
                        ? (o.Descending ? found.OrderByDescending(key, comparer) : found.OrderBy(key, comparer))
                        : (o.Descending ? sorted.ThenByDescending(key, comparer) : sorted.ThenBy(key, comparer));
                }
                ordered = sorted;
            }
            ordered = ordered.Skip(Offset);
            if (Limit.HasValue) ordered = ordered.Take(Limit.Value);
            return ordered.ToList();
        }

        /// <summary>COUNT() alone: the query answers only the number of records.</summary>
        public bool IsCountOnly => Columns.Count == 1 && Columns[0].Function == "COUNT" && Columns[0].Path == null;

        private JToken Aggregate(Column column, List<JObject> records)
        {
            var values = column.Path == null ? records.Select(r => (JToken)true).ToList() : records.Select(r => _read(Object, r, column.Path)).Where(v => v != null && v.Type != JTokenType.Null).ToList();
            switch (column.Function)
            {
                case "COUNT":
                    return values.Count;
                case "COUNT_DISTINCT":
                    return values.Select(v => v.ToString().ToLowerInvariant()).Distinct().Count();
                case "SUM":
                    return values.Count == 0 ? null : (JToken)values.Sum(v => Number(v));
                case "AVG":
                    return values.Count == 0 ? null : (JToken)values.Average(v => Number(v));
                case "MIN":
                    return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<JToken>.Create((a, b) => Compare(a, b))).First();
                case "MAX":
                    return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<JToken>.Create((a, b) => Compare(a, b))).Last();
                default:
                    throw new FormatException($"unknown function: {column.Function}");
            }
        }

        #region Parsing

        private Column ReadColumn()
        {
            var name = Next();
            if (Accept("("))
            {
                var column = new Column { Function = name.ToUpperInvariant() };
                if (!Accept(")"))
                {
                    column.Path = Next();
                    Expect(")");
                }
                if (Peek != null && !IsKeyword(Peek) && Peek != ",") column.Alias = Next();
                return column;
            }
            return new Column { Path = name };
        }

        private static bool IsKeyword(string token) => new[] { "FROM", "WHERE", "ORDER", "LIMIT", "OFFSET" }.Contains(token.ToUpperInvariant());

        private string Peek => _position < _tokens.Count ? _tokens[_position] : null;

        private string Next()
        {
            if (Peek == null) throw new FormatException("unexpected end of query");
            return _tokens[_position++];
        }

        private bool Accept(string token)
        {
            if (Peek != null && string.Equals(token, Peek, StringComparison.OrdinalIgnoreCase))
            {
                _position++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token)) throw new FormatException($"expecting '{token}', found '{Peek ?? "end of query"}'");
        }

        private Func<JObject, bool> Or()
        {
            var left = And();
            while (Accept("OR"))
            {
                var l = left;
                var right = And();
                left = r => l(r) || right(r);
            }
            return left;
        }

        private Func<JObject, bool> And()
        {
            var left = Not();
            while (Accept("AND"))
            {
                var l = left;
                var right = Not();
                left = r => l(r) && right(r);
            }
            return left;
        }

        private Func<JObject, bool> Not()
        {
            if (Accept("NOT"))
            {
                var inner = Not();
                return r => !inner(r);
            }
            if (Accept("("))
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            return Condition();
        }

        private Func<JObject, bool> Condition()
        {
            var path = Next();
            var negate = Accept("NOT");
            if (Accept("IN"))
            {
                Expect("(");
                var values = new List<JToken>();
                do
                {
                    values.Add(Value());
                } while (Accept(","));
                Expect(")");
                return r =>
                {
                    var field = _read(Object, r, path);
                    return values.Any(v => Compare(field, v) == 0) != negate;
                };
            }
            if (negate) throw new FormatException($"expecting 'IN' after NOT, found '{Peek}'");
            var op = Next().ToUpperInvariant();
            var value = Value();
            switch (op)
            {
                case "=": return r => Compare(_read(Object, r, path), value) == 0;
                case "!=":
                case "<>": return r => Compare(_read(Object, r, path), value) != 0;
                case "<": return r => Ordered(_read(Object, r, path), value, c => c < 0);
                case "<=": return r => Ordered(_read(Object, r, path), value, c => c <= 0);
                case ">": return r => Ordered(_read(Object, r, path), value, c => c > 0);
                case ">=": return r => Ordered(_read(Object, r, path), value, c => c >= 0);
                case "LIKE":
                    var pattern = new Regex("^" + Regex.Escape((string)value).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    return r => _read(Object, r, path) is JToken field && field.Type != JTokenType.Null && pattern.IsMatch(Text(field));
                default:
                    throw new FormatException($"unexpected token: '{op}'");
            }
        }

        private JToken Value()
        {
            var token = Next();
            if (token.StartsWith("'"))
            {
                return Regex.Replace(token.Substring(1, token.Length - 2), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
            }
            if (string.Equals(token, "null", StringComparison.OrdinalIgnoreCase)) return JValue.CreateNull();
            if (string.Equals(token, "true", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(token, "false", StringComparison.OrdinalIgnoreCase)) return false;
            if (Regex.IsMatch(token, @"^\d{4}-\d{2}-\d{2}")) return new JValue(token) { };
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) return number;
            throw new FormatException($"unexpected token: '{token}'");
        }

        #endregion

        #region Comparing

        private static bool Ordered(JToken field, JToken value, Func<int, bool> test)
        {
            return field != null && field.Type != JTokenType.Null && value.Type != JTokenType.Null && test(Compare(field, value));
        }

        private static string Text(JToken token) => token.Type == JTokenType.Boolean ? ((bool)token ? "true" : "false") : token.Type == JTokenType.Float ? ((double)token).ToString(CultureInfo.InvariantCulture) : token.ToString();

        private static double Number(JToken token) => double.Parse(Text(token), NumberStyles.Float, CultureInfo.InvariantCulture);

        private static DateTime? Date(JToken token)
        {
            var text = Text(token);
            if (!Regex.IsMatch(text, @"^\d{4}-\d{2}-\d{2}")) return null;
            return DateTime.Parse(text.Replace("+0000", "Z"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        /// <summary>Null sorts before anything; numbers, dates and booleans by value; text without case.</summary>
        public static int Compare(JToken a, JToken b)
        {
            var aNull = a == null || a.Type == JTokenType.Null;
            var bNull = b == null || b.Type == JTokenType.Null;
            if (aNull || bNull) return aNull && bNull ? 0 : aNull ? -1 : 1;
            if (a.Type == JTokenType.Boolean || b.Type == JTokenType.Boolean) return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
            if ((a.Type == JTokenType.Float || a.Type == JTokenType.Integer || b.Type == JTokenType.Float || b.Type == JTokenType.Integer)
                && double.TryParse(Text(a), NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && double.TryParse(Text(b), NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            {
                return x.CompareTo(y);
            }
            var da = Date(a);
            var db = Date(b);
            if (da.HasValue && db.HasValue) return da.Value.CompareTo(db.Value);
            return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }

        private static int CompareForOrder(JToken a, JToken b, bool nullsHigh)
        {
            var aNull = a == null || a.Type == JTokenType.Null;
            var bNull = b == null || b.Type == JTokenType.Null;
            if (aNull || bNull) return aNull && bNull ? 0 : (aNull ? -1 : 1) * (nullsHigh ? -1 : 1);
            return Compare(a, b);
        }

        #endregion
    }
}
