// Stands in for the CRM's database as far as its SOAP service hands it the where and order by
// clauses it is sent: reads a MySQL where clause (comparisons, LIKE, IN, IS NULL, AND, OR, NOT,
// brackets, quoted strings with '' and \ escapes) and an order by list, and applies them to the
// records of a module. Text compares without regard to case, as MySQL's default collation does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SugarCrmApi
{
    public class SqlWhere
    {
        private readonly List<string> _tokens;
        private readonly Func<string, string> _field;
        private int _position;

        /// <summary>
        /// A test for the records that meet the clause, which is handed the value of a field of a
        /// record. columnName turns a column of the clause (e.g. accounts.name) into the field of
        /// the record, or throws for a column the module lacks. An empty clause lets every record
        /// through.
        /// </summary>
        public static Func<Func<string, string>, bool> Parse(string clause, Func<string, string> columnName)
        {
            if (string.IsNullOrWhiteSpace(clause)) return record => true;
            var tokens = Tokenize(clause, columnName);
            // Read once without a record, so that a wrong clause fails even where no record is read.
            Evaluate(tokens, field => null);
            return record => Evaluate(tokens, record) == true;
        }

        private static bool? Evaluate(List<string> tokens, Func<string, string> record)
        {
            var where = new SqlWhere(tokens, record);
            var result = where.Or();
            if (where._position < tokens.Count) throw new FormatException($"You have an error in your SQL syntax near '{tokens[where._position]}'");
            return result;
        }

        /// <summary>The records in the order of the clause, e.g. "accounts.name desc, industry".</summary>
        public static IEnumerable<T> Order<T>(IEnumerable<T> records, string clause, Func<string, T, string> column)
        {
            if (string.IsNullOrWhiteSpace(clause)) return records;
            IOrderedEnumerable<T> ordered = null;
            foreach (var part in clause.Split(','))
            {
                var words = part.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Func<T, string> key = r => column(words[0], r) ?? "";
                ordered = ordered == null
                    ? (descending ? records.OrderByDescending(key, StringComparer.OrdinalIgnoreCase) : records.OrderBy(key, StringComparer.OrdinalIgnoreCase))
                    : (descending ? ordered.ThenByDescending(key, StringComparer.OrdinalIgnoreCase) : ordered.ThenBy(key, StringComparer.OrdinalIgnoreCase));
            }
            return ordered;
        }

        private SqlWhere(List<string> tokens, Func<string, string> field)
        {
            _tokens = tokens;
            _field = field;
        }

        /// <summary>The words of the clause, each column given as the field it names, marked by a leading '@'.</summary>
        private static List<string> Tokenize(string clause, Func<string, string> columnName)
        {
            var token = new Regex(@"\s*(?:('(?:[^'\\]|''|\\.)*')|(\d+(?:\.\d+)?)|([A-Za-z_][\w.]*)|(<=|>=|<>|!=|[=<>(),]))");
            var keywords = new[] { "AND", "OR", "NOT", "IS", "NULL", "LIKE", "IN" };
            var tokens = new List<string>();
            var position = 0;
            while (clause.Substring(position).Trim().Length > 0)
            {
                var match = token.Match(clause, position);
                if (!match.Success || match.Index != position) throw new FormatException($"You have an error in your SQL syntax near '{clause.Substring(position).Trim()}'");
                var word = match.Groups[3].Value;
                tokens.Add(word.Length > 0 && !keywords.Contains(word.ToUpperInvariant()) ? "@" + columnName(word) : match.Value.Trim());
                position += match.Length;
            }
            return tokens;
        }

        private string Peek => _position < _tokens.Count ? _tokens[_position] : null;

        private bool Take(string word)
        {
            if (Peek != null && Peek.Equals(word, StringComparison.OrdinalIgnoreCase))
            {
                _position++;
                return true;
            }
            return false;
        }

        private string Next()
        {
            if (Peek == null) throw new FormatException("You have an error in your SQL syntax at the end of the clause");
            return _tokens[_position++];
        }

        // Three-valued, as in SQL: null is unknown.
        private bool? Or()
        {
            var result = And();
            while (Take("OR"))
            {
                var right = And();
                result = result == true || right == true ? true : result == null || right == null ? (bool?)null : false;
            }
            return result;
        }

        private bool? And()
        {
            var result = Not();
            while (Take("AND"))
            {
                var right = Not();
                result = result == false || right == false ? false : result == null || right == null ? (bool?)null : true;
            }
            return result;
        }

        private bool? Not()
        {
            if (Take("NOT"))
            {
                var result = Not();
                return result == null ? (bool?)null : !result;
            }
            if (Take("("))
            {
                var result = Or();
                if (!Take(")")) throw new FormatException("You have an error in your SQL syntax: ')' expected");
                return result;
            }
            return Comparison();
        }

        private bool? Comparison()
        {
            var left = Operand();
            if (Take("IS"))
            {
                var negate = Take("NOT");
                if (!Take("NULL")) throw new FormatException("You have an error in your SQL syntax: NULL expected after IS");
                return (left == null) != negate;
            }
            var not = Take("NOT");
            if (Take("LIKE"))
            {
                var pattern = Operand();
                if (left == null || pattern == null) return null;
                var regex = "^" + string.Concat(pattern.Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()))) + "$";
                return Regex.IsMatch(left, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline) != not;
            }
            if (Take("IN"))
            {
                if (!Take("(")) throw new FormatException("You have an error in your SQL syntax: '(' expected after IN");
                var values = new List<string> { Operand() };
                while (Take(",")) values.Add(Operand());
                if (!Take(")")) throw new FormatException("You have an error in your SQL syntax: ')' expected");
                if (left == null) return null;
                return values.Any(v => Compare(left, v) == 0) != not;
            }
            if (not) throw new FormatException("You have an error in your SQL syntax: LIKE or IN expected after NOT");
            var op = Next();
            var right = Operand();
            if (left == null || right == null) return null;
            var order = Compare(left, right);
            switch (op)
            {
                case "=": return order == 0;
                case "!=":
                case "<>": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                case ">=": return order >= 0;
                default: throw new FormatException($"You have an error in your SQL syntax near '{op}'");
            }
        }

        private string Operand()
        {
            var token = Next();
            if (token.StartsWith("'"))
            {
                var text = new StringBuilder();
                for (var i = 1; i < token.Length - 1; i++)
                {
                    if (token[i] == '\\' || token[i] == '\'' && token[i + 1] == '\'') i++;
                    text.Append(token[i]);
                }
                return text.ToString();
            }
            if (char.IsDigit(token[0])) return token;
            if (token.StartsWith("@")) return _field(token.Substring(1));
            if (token.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
            throw new FormatException($"You have an error in your SQL syntax near '{token}'");
        }

        private static int Compare(string left, string right)
        {
            if (decimal.TryParse(left, NumberStyles.Number, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(right, NumberStyles.Number, CultureInfo.InvariantCulture, out var b))
            {
                return a.CompareTo(b);
            }
            return string.Compare(left.TrimEnd(), right.TrimEnd(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
