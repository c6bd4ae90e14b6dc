// Stand-in for the Sage 200 SDK (Sage.ObjectStore): a query's FilterText, the SQL condition that the
// SDK exports build for new or modified records and for the user's own where conditions (e.g.
// "(SYSCurrency.DateTimeCreated >= '2026-12-01T00:00:00' OR Line.OpLock > 0x00000000000001F4)").
// It is read as comparisons of columns with values or other columns (=, <>, >, >=, <, <=, LIKE,
// NOT LIKE, IN, NOT IN, BETWEEN, IS NULL, IS NOT NULL) joined by AND and OR in brackets; a row that
// it does not accept is left out of the query's result.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Sage.Common.Data;

namespace Sage.ObjectStore
{
	public partial class Query
	{
		private static readonly Regex FilterToken = new Regex(@"\s*('(?:[^']|'')*'|\(|\)|,|<>|>=|<=|=|>|<|[^\s(),=<>']+)", RegexOptions.Compiled);

		/// <summary>Whether the joined rows meet the FilterText (true when there is none).</summary>
		private bool AcceptsFilterText(Dictionary<string, StoreRow> tuple, string table)
		{
			if (string.IsNullOrWhiteSpace(FilterText))
				return true;
			List<string> tokens = FilterToken.Matches(FilterText).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
			int position = 0;
			bool accepted = new FilterTextReader(tokens, c => Lookup(tuple, table, c)).Or(ref position);
			if (position != tokens.Count)
				throw new InvalidOperationException("The filter '" + FilterText + "' could not be read.");
			return accepted;
		}

		private class FilterTextReader
		{
			private readonly List<string> _tokens;
			private readonly Func<string, object> _lookup;

			public FilterTextReader(List<string> tokens, Func<string, object> lookup) { _tokens = tokens; _lookup = lookup; }

			private string Peek(int position) => position < _tokens.Count ? _tokens[position] : null;

			private bool IsWord(int position, string word) => string.Equals(Peek(position), word, StringComparison.OrdinalIgnoreCase);

			public bool Or(ref int position)
			{
				bool result = And(ref position);
				while (IsWord(position, "OR"))
				{
					position++;
					result = And(ref position) | result;
				}
				return result;
			}

			private bool And(ref int position)
			{
				bool result = Term(ref position);
				while (IsWord(position, "AND"))
				{
					position++;
					result = Term(ref position) & result;
				}
				return result;
			}

			private bool Term(ref int position)
			{
				if (IsWord(position, "NOT"))
				{
					position++;
					return !Term(ref position);
				}
				if (Peek(position) == "(")
				{
					position++;
					bool inner = Or(ref position);
					Expect(ref position, ")");
					return inner;
				}
				object left = Operand(ref position);
				bool not = false;
				if (IsWord(position, "IS"))
				{
					position++;
					if (IsWord(position, "NOT")) { not = true; position++; }
					Expect(ref position, "NULL");
					return (left == null) != not;
				}
				if (IsWord(position, "NOT")) { not = true; position++; }
				string op = Peek(position++);
				switch (op == null ? null : op.ToUpperInvariant())
				{
					case "LIKE": return Compare(left, FilterOperator.Like, Operand(ref position)) != not;
					case "IN":
						Expect(ref position, "(");
						List<object> list = new List<object> { Operand(ref position) };
						while (Peek(position) == ",") { position++; list.Add(Operand(ref position)); }
						Expect(ref position, ")");
						return Compare(left, FilterOperator.In, list) != not;
					case "BETWEEN":
						object low = Operand(ref position);
						Expect(ref position, "AND");
						object high = Operand(ref position);
						return (left != null && CompareValues(left, low) >= 0 && CompareValues(left, high) <= 0) != not;
					case "=": return Compare(left, FilterOperator.Equal, Operand(ref position));
					case "<>": return Compare(left, FilterOperator.NotEqual, Operand(ref position));
					case ">": return Compare(left, FilterOperator.GreaterThan, Operand(ref position));
					case ">=": return Compare(left, FilterOperator.GreaterThanEquals, Operand(ref position));
					case "<": return Compare(left, FilterOperator.LessThan, Operand(ref position));
					case "<=": return Compare(left, FilterOperator.LessThanEquals, Operand(ref position));
				}
				throw new InvalidOperationException("The filter has no comparison where '" + op + "' stands.");
			}

			private void Expect(ref int position, string token)
			{
				if (!string.Equals(Peek(position), token, StringComparison.OrdinalIgnoreCase))
					throw new InvalidOperationException("The filter has '" + Peek(position) + "' where '" + token + "' is expected.");
				position++;
			}

			/// <summary>A quoted text, a number, a 0x... binary value (as OpLock columns compare), NULL or a column.</summary>
			private object Operand(ref int position)
			{
				string token = Peek(position++);
				if (token == null)
					throw new InvalidOperationException("The filter ends where a value is expected.");
				if (token.StartsWith("'"))
					return token.Substring(1, token.Length - 2).Replace("''", "'");
				if (token.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
					return long.Parse(token.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				decimal number;
				if (decimal.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					return number;
				if (string.Equals(token, "NULL", StringComparison.OrdinalIgnoreCase))
					return null;
				return Binary(_lookup(token));
			}

			/// <summary>A binary column value (an OpLock) compares as the number its bytes hold, most significant first.</summary>
			private static object Binary(object value)
			{
				byte[] bytes = value as byte[];
				return bytes == null ? value : (object)bytes.Aggregate(0L, (n, b) => (n << 8) | b);
			}
		}
	}
}
