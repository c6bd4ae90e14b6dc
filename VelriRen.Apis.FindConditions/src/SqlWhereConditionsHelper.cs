/*
 * Turns a tree of query expressions into the text of a SQL WHERE clause and collects each compared
 * value as a SqlParameter in the caller's list. The walk starts with a null parent. Each logical
 * node renders both sides and passes itself down as their parent, so an OR nested under an AND is
 * wrapped in parentheses. Each comparison node quotes its column and appends a placeholder named
 * from the list's current count. The same list must therefore be passed through the whole walk,
 * which keeps placeholder names in step with the parameters added.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public static class SqlWhereConditionsHelper
	{
		public static string CreateSqlWhereConditionsString(this PSA.Common.Expressions.QueryExpression expression, List<SqlParameter> parameters)
		{
			return expression.CreateSqlWhereConditionsString(null, parameters);
		}

		public static string CreateSqlWhereConditionsString(this PSA.Common.Expressions.QueryExpression node, PSA.Common.Expressions.QueryLogicalOperatorExpression parent, List<SqlParameter> parameters)
		{
			// A comparison leaf expects a property on the left and a constant on the right. The
			// constant's value decides both the operator text and whether a parameter is added.
			if (node is PSA.Common.Expressions.QueryComparisonOperatorExpression) {
				var comparison = (node as PSA.Common.Expressions.QueryComparisonOperatorExpression);
				var leftName = (comparison.Left as PSA.Common.Expressions.QueryPropertyExpression);
				var rightValue = (comparison.Right as PSA.Common.Expressions.QueryConstantExpression);

				var name = quoteColumnName(leftName.Name);
				var sqlOperatorAndValue = GetSqlComparisonOperatorAndValueString(comparison, rightValue.Value, parameters);
				return "{0} {1}".FormatWith(name, sqlOperatorAndValue);

			} else if (node is PSA.Common.Expressions.QueryLogicalOperatorExpression) {
				var logical = (node as PSA.Common.Expressions.QueryLogicalOperatorExpression);
				// The left side is rendered before the right, so the left side's parameters get
				// the lower numbers.
				var result = "{0} {1} {2}".FormatWith(
					logical.Left.CreateSqlWhereConditionsString(logical, parameters),
					logical.GetSqlLogicalOperatorString(),
					logical.Right.CreateSqlWhereConditionsString(logical, parameters));

				// Only the Or-inside-And case is wrapped. AND and OR chains of one kind stay flat,
				// and the top node, with a null parent, is never wrapped.
				if (logical.ComparisonRequiresParenthesis(parent))
					result = "(" + result + ")";
				return result;

			} else
				throw new ArgumentException("Could not create a SQL WHERE conditions string from node of type {0}.".FormatWith(node.GetType()));
		}

		/// <summary>
		/// Each dot-separated part is trimmed, has any existing quoting removed, and is then quoted
		/// again by SqlCommandBuilder. For example, " dbo . [Users]" becomes "[dbo].[Users]".
		/// </summary>
		static string quoteColumnName(string name)
		{
			var builder = new SqlCommandBuilder();
			return string.Join(".", name.Split('.').Select(part => builder.QuoteIdentifier(builder.UnquoteIdentifier(part.Trim()))));
		}

		public static bool ComparisonRequiresParenthesis(this PSA.Common.Expressions.QueryLogicalOperatorExpression logicalCheck, PSA.Common.Expressions.QueryLogicalOperatorExpression parentLogicalCheck)
		{
			return parentLogicalCheck != null && logicalCheck is PSA.Common.Expressions.QueryOrExpression && parentLogicalCheck is PSA.Common.Expressions.QueryAndExpression;
		}

		public static string GetSqlLogicalOperatorString(this PSA.Common.Expressions.QueryLogicalOperatorExpression logicalCheck)
		{
			if (logicalCheck is PSA.Common.Expressions.QueryAndExpression)
				return "AND";
			else if (logicalCheck is PSA.Common.Expressions.QueryOrExpression)
				return "OR";
			else
				throw new ArgumentException("No SQL operator has been defined for {0}".FormatWith(logicalCheck.GetType()));
		}

		public static string GetSqlComparisonOperatorAndValueString(PSA.Common.Expressions.QueryComparisonOperatorExpression comparison, object value, List<SqlParameter> parameters)
		{
			// Only equality and inequality turn a null value into IS NULL or IS NOT NULL without a
			// parameter. A null with any other comparison falls through and is still sent as a
			// parameter.
			if (value == null) {
				if (comparison is PSA.Common.Expressions.QueryEqualToExpression || comparison is PSA.Common.Expressions.QueryNotEqualToExpression)
					return comparison.getSqlComparisonOperatorString(value) + " NULL";
			}

			// Contains and NotContains become LIKE and NOT LIKE on the value wrapped in wildcards.
			// For example, "abc" becomes "%abc%".
			if (value is string && (comparison is PSA.Common.Expressions.QueryContainsExpression || comparison is PSA.Common.Expressions.QueryNotContainsExpression))
				value = "%" + value + "%";

			// The number comes from how many parameters the list already holds, so if it holds
			// two, this one is @p2.
			var parameterName = "@p" + parameters.Count;
			var p = new SqlParameter(parameterName, value);
			// Strings are typed as VarChar here rather than left to the NVarChar type that
			// SqlParameter infers for string values.
			if (value is string)
				p.SqlDbType = SqlDbType.VarChar;
			parameters.Add(p);

			return comparison.getSqlComparisonOperatorString(value) + " " + parameterName;
		}

		/// <summary>
		/// Like and Contains both map to LIKE, and NotLike and NotContains both map to NOT LIKE.
		/// For equality and inequality, a null value selects IS or IS NOT instead of = or !=. Any
		/// other comparison type throws.
		/// </summary>
		static string getSqlComparisonOperatorString(this PSA.Common.Expressions.QueryComparisonOperatorExpression comparison, object value)
		{
			if (comparison is PSA.Common.Expressions.QueryLikeExpression)
				return "LIKE";
			else if (comparison is PSA.Common.Expressions.QueryContainsExpression)
				return "LIKE";
			else if (comparison is PSA.Common.Expressions.QueryEqualToExpression)
				return value == null ? "IS" : "=";
			else if (comparison is PSA.Common.Expressions.QueryNotEqualToExpression)
				return value == null ? "IS NOT" : "!=";
			else if (comparison is PSA.Common.Expressions.QueryLessThanExpression)
				return "<";
			else if (comparison is PSA.Common.Expressions.QueryLessThanOrEqualToExpression)
				return "<=";
			else if (comparison is PSA.Common.Expressions.QueryGreaterThanOrEqualToExpression)
				return ">=";
			else if (comparison is PSA.Common.Expressions.QueryGreaterThanExpression)
				return ">";
			else if (comparison is PSA.Common.Expressions.QueryNotContainsExpression)
				return "NOT LIKE";
			else if (comparison is PSA.Common.Expressions.QueryNotLikeExpression)
				return "NOT LIKE";
			else
				throw new ArgumentException("No SQL operator has been defined for {0}".FormatWith(comparison.GetType()));
		}

	}

}
