// Part of the SQL Server stand-in for the Sage 200 company database: turns the T-SQL forms that the Sage 200
// connectors send (their own queries and what SqlBuilder builds for them) into SQLite's SQL. [Brackets] are
// SQLite's too; CONVERT, OUTER APPLY of a one-value subquery, TOP, ISNULL, GETDATE, LEN, N'' texts, COLLATE
// and the ISO 'T' of date texts are rewritten; SET statements are session settings with nothing to do.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Sage200SqlServer
{
	public static class TSql
	{
		/// <summary>The statements of a batch, split at semicolons outside quotes.</summary>
		public static List<string> Statements(string sql)
		{
			var list = new List<string>();
			var current = new StringBuilder();
			bool quoted = false;
			foreach (char c in sql)
			{
				if (c == '\'') quoted = !quoted;
				if (c == ';' && !quoted)
				{
					if (current.ToString().Trim().Length > 0) list.Add(current.ToString());
					current.Clear();
					continue;
				}
				current.Append(c);
			}
			if (current.ToString().Trim().Length > 0 || list.Count == 0) list.Add(current.ToString());
			return list;
		}

		/// <summary>The statement in SQLite's form; null for a session setting.</summary>
		public static string Translate(string sql)
		{
			sql = sql.Trim();
			if (Regex.IsMatch(sql, @"^SET\s", RegexOptions.IgnoreCase)) return null;
			sql = Regex.Replace(sql, @"\s+COLLATE\s+\w+", "", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
			sql = Regex.Replace(sql, @"'(\d{4}-\d\d-\d\d)T(\d\d:\d\d:\d\d)(\.\d+)?'", "'$1 $2'");
			sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now', 'localtime')", RegexOptions.IgnoreCase);
			sql = Converts(sql);
			sql = OuterApplies(sql);
			sql = Top(sql);
			return sql;
		}

		/// <summary>The index of the parenthesis that closes the one at <paramref name="open"/>.</summary>
		private static int Closing(string s, int open)
		{
			int depth = 0;
			bool quoted = false;
			for (int i = open; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\'') quoted = !quoted;
				if (quoted) continue;
				if (c == '(') depth++;
				else if (c == ')' && --depth == 0) return i;
			}
			throw new FormatException("Unbalanced parentheses in: " + s);
		}

		/// <summary>CONVERT(type, value[, style]) becomes CAST(value AS the type's SQLite affinity).</summary>
		private static string Converts(string sql)
		{
			Match m;
			while ((m = Regex.Match(sql, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase)).Success)
			{
				int open = m.Index + m.Length - 1, close = Closing(sql, open);
				string inner = sql.Substring(open + 1, close - open - 1);
				int comma = inner.IndexOf(',');
				string type = inner.Substring(0, comma).Trim().ToLowerInvariant();
				string value = inner.Substring(comma + 1);
				int depth = 0;
				for (int i = 0; i < value.Length; i++)
				{
					if (value[i] == '(') depth++;
					else if (value[i] == ')') depth--;
					else if (value[i] == ',' && depth == 0) { value = value.Substring(0, i); break; }
				}
				string affinity = Regex.IsMatch(type, "int") ? "INTEGER" : Regex.IsMatch(type, "char|text") ? "TEXT" : Regex.IsMatch(type, "float|real|decimal|numeric|money") ? "REAL" : null;
				string replacement = affinity == null ? "(" + value.Trim() + ")" : "CAST(" + value.Trim() + " AS " + affinity + ")";
				sql = sql.Substring(0, m.Index) + replacement + sql.Substring(close + 1);
			}
			return sql;
		}

		/// <summary>
		/// OUTER APPLY (SELECT value AS name FROM ...) AS alias: the clause goes, and each alias.name becomes the
		/// subquery itself, which SQLite runs for each row as SQL Server applies it.
		/// </summary>
		private static string OuterApplies(string sql)
		{
			Match m;
			while ((m = Regex.Match(sql, @"\bOUTER\s+APPLY\s*\(", RegexOptions.IgnoreCase)).Success)
			{
				int open = m.Index + m.Length - 1, close = Closing(sql, open);
				string inner = sql.Substring(open + 1, close - open - 1);
				Match alias = Regex.Match(sql.Substring(close + 1), @"^\s*(?:AS\s+)?\[?(\w+)\]?", RegexOptions.IgnoreCase);
				Match select = Regex.Match(inner, @"^\s*SELECT\s+(.*?)\s+AS\s+\[?(\w+)\]?\s+(FROM\s.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				if (!alias.Success || !select.Success) throw new FormatException("OUTER APPLY of another form: " + inner);
				string subquery = "(SELECT " + select.Groups[1].Value + " " + select.Groups[3].Value.Trim() + ")";
				sql = sql.Substring(0, m.Index) + sql.Substring(close + 1 + alias.Length);
				string reference = @"\[?" + Regex.Escape(alias.Groups[1].Value) + @"\]?\.\[?" + Regex.Escape(select.Groups[2].Value) + @"\]?(?!\w)";
				sql = Regex.Replace(sql, reference, subquery.Replace("$", "$$"), RegexOptions.IgnoreCase);
			}
			return sql;
		}

		/// <summary>SELECT TOP n (or TOP (n)) becomes a LIMIT at the end of the statement.</summary>
		private static string Top(string sql)
		{
			Match m = Regex.Match(sql, @"^\s*SELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
			if (!m.Success) return sql;
			return "SELECT " + m.Groups[1].Value + sql.Substring(m.Length) + " LIMIT " + m.Groups[2].Value;
		}
	}
}
