// Stands in for no library: the where expressions of the Xero API stand-in (e.g. Status ==
// "AUTHORISED" AND Contact.Name.Contains("Peter") || AmountDue > 0 AND Date < DateTime(2024, 03,
// 01)), parsed once and tested against each stored record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace XeroApi
{
    public class WhereFilter
    {
        private static readonly Regex TokenPattern = new Regex(@"\s*(""(?:[^""\\]|\\.)*""|\d+(?:\.\d+)?|[A-Za-z_][A-Za-z0-9_]*|==|!=|>=|<=|&&|\|\||[=<>!().,])");

        private readonly List<string> _tokens = new List<string>();
        private int _position;
        private readonly Func<JObject, object> _test;

        public WhereFilter(string expression)
        {
            var at = 0;
            while (at < expression.Length)
            {
                var match = TokenPattern.Match(expression, at);
                if (!match.Success || match.Index != at)
                {
                    if (expression.Substring(at).Trim().Length == 0) break;
                    throw new FormatException($"The where expression '{expression}' cannot be read at '{expression.Substring(at)}'.");
                }
                _tokens.Add(match.Groups[1].Value);
                at += match.Length;
            }
            _test = Or();
            if (_position < _tokens.Count)
            {
                throw new FormatException($"The where expression '{expression}' has '{_tokens[_position]}' where it should end.");
            }
        }

        public bool Matches(JObject record) => _test(record) is bool result && result;

        private string Peek => _position < _tokens.Count ? _tokens[_position] : null;

        private bool Accept(params string[] tokens)
        {
            if (Peek != null && tokens.Any(t => string.Equals(t, Peek, StringComparison.OrdinalIgnoreCase)))
            {
                _position++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token)) throw new FormatException($"'{token}' expected in the where expression, not '{Peek}'.");
        }

        private Func<JObject, object> Or()
        {
            var left = And();
            while (Accept("||", "OR"))
            {
                var l = left;
                var right = And();
                left = r => Truth(l(r)) || Truth(right(r));
            }
            return left;
        }

        private Func<JObject, object> And()
        {
            var left = Not();
            while (Accept("&&", "AND"))
            {
                var l = left;
                var right = Not();
                left = r => Truth(l(r)) && Truth(right(r));
            }
            return left;
        }

        private Func<JObject, object> Not()
        {
            if (Accept("!", "NOT"))
            {
                var operand = Not();
                return r => !Truth(operand(r));
            }
            return Comparison();
        }

        private Func<JObject, object> Comparison()
        {
            var left = Value();
            var op = Peek;
            if (!Accept("==", "=", "!=", ">", "<", ">=", "<="))
            {
                return left;
            }
            var right = Value();
            switch (op)
            {
                case "==":
                case "=": return r => Compare(left(r), right(r)) == 0;
                case "!=": return r => Compare(left(r), right(r)) != 0;
                case ">": return r => Compare(left(r), right(r)) is int c && c > 0;
                case "<": return r => Compare(left(r), right(r)) is int c && c < 0;
                case ">=": return r => Compare(left(r), right(r)) is int c && c >= 0;
                default: return r => Compare(left(r), right(r)) is int c && c <= 0;
            }
        }

        private Func<JObject, object> Value()
        {
            var token = Peek ?? throw new FormatException("The where expression ends too early.");
            _position++;
            if (token == "(")
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            if (token.StartsWith("\""))
            {
                var text = Regex.Unescape(token.Substring(1, token.Length - 2));
                return r => text;
            }
            if (char.IsDigit(token[0]))
            {
                var number = decimal.Parse(token, CultureInfo.InvariantCulture);
                return r => number;
            }
            switch (token.ToLowerInvariant())
            {
                case "null": return r => null;
                case "true": return r => true;
                case "false": return r => false;
            }
            if (token == "DateTime" && Accept("("))
            {
                var parts = new List<int>();
                do { parts.Add(int.Parse(_tokens[_position++])); } while (Accept(","));
                Expect(")");
                var date = new DateTime(parts[0], parts[1], parts[2], parts.ElementAtOrDefault(3), parts.ElementAtOrDefault(4), parts.ElementAtOrDefault(5), DateTimeKind.Utc);
                return r => date;
            }
            if (token == "Guid" && Accept("("))
            {
                var text = _tokens[_position++].Trim('"');
                Expect(")");
                return r => text;
            }
            // A property path, e.g. Contact.Name, perhaps ending in a string method.
            var path = new List<string> { token };
            while (Accept("."))
            {
                var name = _tokens[_position++];
                if ((name == "Contains" || name == "StartsWith" || name == "EndsWith") && Accept("("))
                {
                    var argument = Value();
                    Expect(")");
                    var target = path.ToArray();
                    return r =>
                    {
                        var value = Read(r, target) as string;
                        var search = argument(r) as string;
                        if (value == null || search == null) return false;
                        return name == "Contains" ? value.Contains(search) : name == "StartsWith" ? value.StartsWith(search, StringComparison.Ordinal) : value.EndsWith(search, StringComparison.Ordinal);
                    };
                }
                path.Add(name);
            }
            var properties = path.ToArray();
            return r => Read(r, properties);
        }

        private static object Read(JObject record, string[] path)
        {
            JToken token = record;
            foreach (var name in path)
            {
                token = (token as JObject)?.Property(name, StringComparison.OrdinalIgnoreCase)?.Value;
                if (token == null) return null;
            }
            switch (token.Type)
            {
                case JTokenType.Integer:
                case JTokenType.Float: return token.Value<decimal>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null: return null;
                default: return token.ToString();
            }
        }

        private static bool Truth(object value) => value is bool b && b;

        /// <summary>Orders two values (null equals only null); null when they cannot be ordered.</summary>
        private static int? Compare(object left, object right)
        {
            if (left == null || right == null) return left == null && right == null ? 0 : (int?)1;
            if (left is DateTime || right is DateTime)
            {
                var l = AsDate(left);
                var r = AsDate(right);
                return l.HasValue && r.HasValue ? l.Value.CompareTo(r.Value) : (int?)null;
            }
            if (left is decimal || right is decimal)
            {
                return decimal.TryParse(left.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var l) && decimal.TryParse(right.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var r) ? l.CompareTo(r) : (int?)null;
            }
            return string.CompareOrdinal(left.ToString(), right.ToString());
        }

        private static DateTime? AsDate(object value)
        {
            if (value is DateTime date) return date;
            return DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var parsed) ? parsed : (DateTime?)null;
        }
    }
}
