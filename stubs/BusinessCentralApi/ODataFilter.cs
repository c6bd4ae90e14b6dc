// Stands in for no library: the OData $filter expressions of the Business Central API stand-in
// (e.g. number eq 'C0001', itemId eq 6f1c...e2, lastModifiedDateTime gt 2024-03-01T00:00:00.000Z
// and (displayName ne 'Old' or contains(email,'@shop'))), parsed once and tested against each
// stored record. A property the records do not have, or a malformed expression, is refused with
// the reason.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace BusinessCentralApi
{
    public class ODataFilter
    {
        private static readonly Regex TokenPattern = new Regex(@"\s*('(?:[^']|'')*'|[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}|\d{4}-\d\d-\d\d(?:T[0-9:.]+(?:Z|[+-]\d\d:\d\d)?)?|-?\d+(?:\.\d+)?|[A-Za-z_][A-Za-z0-9_]*|[(),])");

        private readonly List<string> _tokens = new List<string>();
        private readonly HashSet<string> _properties;
        private int _position;
        private readonly Func<JObject, object> _test;

        /// <param name="properties">The properties a record of the list can have.</param>
        public ODataFilter(string expression, IEnumerable<string> properties)
        {
            _properties = new HashSet<string>(properties);
            var at = 0;
            while (at < expression.Length)
            {
                var match = TokenPattern.Match(expression, at);
                if (!match.Success || match.Index != at)
                {
                    if (expression.Substring(at).Trim().Length == 0) break;
                    throw new FormatException($"Syntax error at position {at + 1} in '{expression}'.");
                }
                _tokens.Add(match.Groups[1].Value);
                at += match.Length;
            }
            _test = Or();
            if (_position < _tokens.Count)
            {
                throw new FormatException($"Syntax error: '{_tokens[_position]}' at token {_position + 1} in '{expression}'.");
            }
        }

        public bool Matches(JObject record) => _test(record) is bool result && result;

        private string Peek => _position < _tokens.Count ? _tokens[_position] : null;

        private bool Accept(string token)
        {
            if (Peek == token)
            {
                _position++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token)) throw new FormatException($"Syntax error: '{token}' expected, not '{Peek ?? "the end"}'.");
        }

        private Func<JObject, object> Or()
        {
            var left = And();
            while (Accept("or"))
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
            while (Accept("and"))
            {
                var l = left;
                var right = Not();
                left = r => Truth(l(r)) && Truth(right(r));
            }
            return left;
        }

        private Func<JObject, object> Not()
        {
            if (Accept("not"))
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
            if (!new[] { "eq", "ne", "gt", "ge", "lt", "le" }.Contains(op))
            {
                return left;
            }
            _position++;
            var right = Value();
            switch (op)
            {
                case "eq": return r => Compare(left(r), right(r)) == 0;
                case "ne": return r => Compare(left(r), right(r)) != 0;
                case "gt": return r => Compare(left(r), right(r)) > 0;
                case "ge": return r => Compare(left(r), right(r)) >= 0;
                case "lt": return r => Compare(left(r), right(r)) < 0;
                default: return r => Compare(left(r), right(r)) <= 0;
            }
        }

        private Func<JObject, object> Value()
        {
            var token = Peek ?? throw new FormatException("Syntax error: the expression ends too early.");
            _position++;
            if (token == "(")
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            if (token.StartsWith("'"))
            {
                var text = token.Substring(1, token.Length - 2).Replace("''", "'");
                return r => text;
            }
            if (Regex.IsMatch(token, @"^[0-9a-fA-F]{8}-"))
            {
                var guid = token.ToLowerInvariant();
                return r => guid;
            }
            if (Regex.IsMatch(token, @"^\d{4}-\d\d-\d\d"))
            {
                var date = DateTime.Parse(token, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                return r => date;
            }
            if (token[0] == '-' || char.IsDigit(token[0]))
            {
                var number = decimal.Parse(token, CultureInfo.InvariantCulture);
                return r => number;
            }
            switch (token)
            {
                case "null": return r => null;
                case "true": return r => true;
                case "false": return r => false;
                case "contains":
                case "startswith":
                case "endswith":
                    Expect("(");
                    var field = Value();
                    Expect(",");
                    var search = Value();
                    Expect(")");
                    return r =>
                    {
                        var value = field(r)?.ToString();
                        var part = search(r)?.ToString();
                        if (value == null || part == null) return false;
                        return token == "contains" ? value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0 : token == "startswith" ? value.StartsWith(part, StringComparison.OrdinalIgnoreCase) : value.EndsWith(part, StringComparison.OrdinalIgnoreCase);
                    };
            }
            if (!_properties.Contains(token))
            {
                throw new FormatException($"Could not find a property named '{token}'.");
            }
            return r => Read(r[token]);
        }

        private static object Read(JToken token)
        {
            if (token == null) return null;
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

        /// <summary>Orders two values: null before any value, text without regard to case.</summary>
        private static int Compare(object left, object right)
        {
            if (left == null || right == null) return left == null ? (right == null ? 0 : -1) : 1;
            if (left is DateTime || right is DateTime)
            {
                return AsDate(left).CompareTo(AsDate(right));
            }
            if (left is decimal || right is decimal)
            {
                return decimal.Parse(left.ToString(), CultureInfo.InvariantCulture).CompareTo(decimal.Parse(right.ToString(), CultureInfo.InvariantCulture));
            }
            if (left is bool || right is bool)
            {
                return left.ToString() == right.ToString() ? 0 : 1;
            }
            return string.Compare(left.ToString(), right.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        private static DateTime AsDate(object value)
        {
            return value is DateTime date ? date : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
