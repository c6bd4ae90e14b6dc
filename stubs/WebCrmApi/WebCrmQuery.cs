// Stands in for no library: the query language of the webCRM API stand-in, as far as the connector
// sends it: SELECT * or columns FROM one table, WHERE conditions (=, <>, <, <=, >, >=, [NOT] LIKE,
// [NOT] IN, [NOT] BETWEEN) joined with AND, OR and brackets. Texts compare without case;
// numbers as numbers, and ISO dates as times.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace WebCrmApi
{
    public class WebCrmQuery
    {
        private static readonly Regex TokenPattern = new Regex(@"\s*(?:(?<s>'(?:[^']|'')*')|(?<n>-?\d+(?:\.\d+)?)|(?<o><>|!=|>=|<=|[=<>(),*])|(?<w>[A-Za-z_][\w.]*))");

        private readonly List<string> _tokens;
        private int _position;
        private Func<JObject, bool> _where = r => true;

        public List<string> Columns { get; } = new List<string>();
        public string Table { get; private set; }

        private WebCrmQuery(List<string> tokens)
        {
            _tokens = tokens;
        }

        /// <summary>Reads a script; a FormatException names what could not be read.</summary>
        public static WebCrmQuery Parse(string script)
        {
            var tokens = new List<string>();
            var position = 0;
            while (position < script.Length && script.Substring(position).Trim().Length > 0)
            {
                var match = TokenPattern.Match(script, position);
                if (!match.Success || match.Index != position)
                {
                    throw new FormatException($"Incorrect syntax near '{script.Substring(position).Trim()}'.");
                }
                tokens.Add(match.Value.Trim());
                position += match.Length;
            }
            var query = new WebCrmQuery(tokens);
            query.Expect("SELECT");
            do
            {
                query.Columns.Add(query.Next());
            }
            while (query.Accept(","));
            query.Expect("FROM");
            query.Table = query.Next();
            if (query.Accept("WHERE"))
            {
                query._where = query.Or();
            }
            if (query._position < tokens.Count)
            {
                throw new FormatException($"Incorrect syntax near '{tokens[query._position]}'.");
            }
            return query;
        }

        public bool Matches(JObject record) => _where(record);

        /// <summary>The record with the columns selected.</summary>
        public JObject Project(JObject record)
        {
            return Columns.Contains("*") ? (JObject)record.DeepClone() : new JObject(Columns.Select(c => new JProperty(c, record[c]?.DeepClone())));
        }

        #region Conditions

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
            var left = Condition();
            while (Accept("AND"))
            {
                var l = left;
                var right = Condition();
                left = r => l(r) && right(r);
            }
            return left;
        }

        private Func<JObject, bool> Condition()
        {
            if (Accept("("))
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            var column = Next();
            var negate = Accept("NOT");
            if (Accept("LIKE"))
            {
                var pattern = new Regex("^" + Regex.Escape(Text(Value())).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                return r => !IsNull(r[column]) && pattern.IsMatch(Text(r[column])) != negate;
            }
            if (Accept("IN"))
            {
                Expect("(");
                var values = new List<JToken>();
                do
                {
                    values.Add(Value());
                }
                while (Accept(","));
                Expect(")");
                return r => !IsNull(r[column]) && values.Any(v => Compare(r[column], v) == 0) != negate;
            }
            if (Accept("BETWEEN"))
            {
                var low = Value();
                Expect("AND");
                var high = Value();
                return r => !IsNull(r[column]) && (Compare(r[column], low) >= 0 && Compare(r[column], high) <= 0) != negate;
            }
            if (negate)
            {
                throw new FormatException($"Incorrect syntax near 'NOT'.");
            }
            var op = Next();
            var value = Value();
            switch (op)
            {
                case "=": return r => !IsNull(r[column]) && Compare(r[column], value) == 0;
                case "<>":
                case "!=": return r => !IsNull(r[column]) && Compare(r[column], value) != 0;
                case "<": return r => !IsNull(r[column]) && Compare(r[column], value) < 0;
                case "<=": return r => !IsNull(r[column]) && Compare(r[column], value) <= 0;
                case ">": return r => !IsNull(r[column]) && Compare(r[column], value) > 0;
                case ">=": return r => !IsNull(r[column]) && Compare(r[column], value) >= 0;
                default: throw new FormatException($"Incorrect syntax near '{op}'.");
            }
        }

        /// <summary>A literal: a quoted text, a number, true or false.</summary>
        private JToken Value()
        {
            var token = Next();
            if (token.StartsWith("'"))
            {
                return new JValue(token.Substring(1, token.Length - 2).Replace("''", "'"));
            }
            if (decimal.TryParse(token, NumberStyles.Number, CultureInfo.InvariantCulture, out var number))
            {
                return new JValue(number);
            }
            switch (token.ToUpperInvariant())
            {
                case "TRUE": return new JValue(true);
                case "FALSE": return new JValue(false);
            }
            throw new FormatException($"Incorrect syntax near '{token}'.");
        }

        private static bool IsNull(JToken value) => value == null || value.Type == JTokenType.Null;

        private static string Text(JToken value) => value.Type == JTokenType.Boolean ? ((bool)value ? "true" : "false") : Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture);

        /// <summary>Compares as numbers or as times where both sides are, otherwise as texts without case.</summary>
        private static int Compare(JToken left, JToken right)
        {
            var a = Text(left);
            var b = Text(right);
            if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out var x) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out var y))
            {
                return x.CompareTo(y);
            }
            if (Regex.IsMatch(a, @"^\d{4}-\d\d-\d\d") && Regex.IsMatch(b, @"^\d{4}-\d\d-\d\d")
                && DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var s)
                && DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var t))
            {
                return s.CompareTo(t);
            }
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Tokens

        private string Next()
        {
            if (_position >= _tokens.Count)
            {
                throw new FormatException("Incorrect syntax near the end of the query.");
            }
            return _tokens[_position++];
        }

        private bool Accept(string keyword)
        {
            if (_position < _tokens.Count && string.Equals(_tokens[_position], keyword, StringComparison.OrdinalIgnoreCase))
            {
                _position++;
                return true;
            }
            return false;
        }

        private void Expect(string keyword)
        {
            if (!Accept(keyword))
            {
                throw new FormatException($"Incorrect syntax near '{(_position < _tokens.Count ? _tokens[_position] : keyword)}'.");
            }
        }

        #endregion
    }
}
