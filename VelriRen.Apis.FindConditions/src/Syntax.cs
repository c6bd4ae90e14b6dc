/*
 * Maps the written spellings of operators to logical and conditional operators, and derives a
 * keyword list from those spellings. A spelling counts as a keyword when its first character
 * passes IsLetter or is '@', and its length equals its CountAllLettersAndDigits count.
 */
using System.Collections.Generic;
using System.Linq;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class Syntax
	{
		/// <summary>
		/// Several spellings map to one operator, for example "and" and "&amp;&amp;" both map to
		/// And.
		/// </summary>
		public static IDictionary<string, LogicalOperator> LogicalOperators = new Dictionary<string, LogicalOperator>
		{
			{ "and", LogicalOperator.And },
			{ "&&", LogicalOperator.And },
			{ "or", LogicalOperator.Or },
			{ "||", LogicalOperator.Or }
		};

		public static IDictionary<string, ConditionalOperator> ConditionalOperators = new Dictionary<string, ConditionalOperator>
		{
			{ "==", ConditionalOperator.EqualTo },
			{ "!=", ConditionalOperator.NotEqualTo },
			{ "<>", ConditionalOperator.NotEqualTo },
			{ "<=", ConditionalOperator.LessThanOrEqualTo },
			{ ">=", ConditionalOperator.GreaterThanOrEqualTo },
			{ "=",  ConditionalOperator.EqualTo },
			{ "<",  ConditionalOperator.LessThan },
			{ ">",  ConditionalOperator.GreaterThan },
			{ "contains", ConditionalOperator.Contains },
			{ "like", ConditionalOperator.Like }
		};

		/// <summary>
		/// Filled on the first read of Keywords and reused after that. Entries added to either
		/// table later are not picked up.
		/// </summary>
		static List<string> keywords;
		public static IList<string> Keywords
		{
			get
			{
				if (keywords != null)
					return keywords;

				keywords = new List<string>();
				// Logical spellings come first, then conditional ones, in each dictionary's
				// enumeration order.
				keywords.AddRange(GetKeywordsFrom(LogicalOperators.Keys));
				keywords.AddRange(GetKeywordsFrom(ConditionalOperators.Keys));
				return keywords;
			}
		}

		public static IEnumerable<string> GetKeywordsFrom(IEnumerable<string> items)
		{
			return items.Where(item =>
				(item[0].IsLetter() || item[0] == '@')
				&& item.Length == item.CountAllLettersAndDigits());
		}
	}
}
