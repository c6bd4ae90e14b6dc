using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Interfaces;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.Database.SqlBuilder
{
    /// <summary>
    /// Base of every query: turns where clauses into condition text. Operators are applied left to
    /// right, each step bracketed, so "a AND b OR c" then "AND d" reads ((a AND b) OR c) AND d.
    /// A Where's or a WhereClause's LogicOperator joins it to the one after it; a SubWhere's joins
    /// it to what comes before it inside its Where.
    /// </summary>
    [Serializable]
    public abstract class BaseQuery : IQuery
    {
        /// <summary>
        /// Generates the query text.
        /// </summary>
        /// <returns>The query.</returns>
        public abstract string GenerateQuery();

        /// <summary>
        /// Builds the condition text of the clauses, without the WHERE keyword; empty when no clause
        /// holds a condition.
        /// </summary>
        /// <param name="whereClauses">The clauses, each one a group of conditions.</param>
        /// <returns>The condition text.</returns>
        protected string BuildWhereStatement(List<WhereClause> whereClauses)
        {
            string statement = string.Empty;
            LogicOperatorEnum join = LogicOperatorEnum.And;
            foreach (WhereClause clause in whereClauses)
            {
                string clauseText = string.Empty;
                LogicOperatorEnum whereJoin = LogicOperatorEnum.And;
                foreach (Where where in clause.Where)
                {
                    string whereText = BuildCondition(where);
                    foreach (SubWhere subWhere in where.SubClauses)
                    {
                        whereText = Combine(whereText, subWhere.LogicOperator, BuildCondition(subWhere));
                    }
                    clauseText = Combine(clauseText, whereJoin, whereText);
                    whereJoin = where.LogicOperator;
                }

                if (clauseText.Length > 0)
                {
                    statement = Combine(statement, join, clauseText);
                    join = clause.LogicOperator;
                }
            }
            return statement;
        }

        /// <summary>
        /// Writes a value into the query. A literal value goes in as written; any other value is
        /// quoted, with its single quotes doubled, and a date is written as yyyy-MM-ddTHH:mm:ss.
        /// </summary>
        /// <param name="value">The value: a string or a DateTime.</param>
        /// <param name="literal">True to put the value in as written.</param>
        /// <returns>The value as query text.</returns>
        protected virtual string FormatValue(object value, bool literal)
        {
            if (value == null)
            {
                return "NULL";
            }
            if (literal)
            {
                return value.ToString();
            }
            if (value is DateTime date)
            {
                return "'" + date.ToString("s", CultureInfo.InvariantCulture) + "'";
            }
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// The SQL operator of a comparison that takes one value.
        /// </summary>
        internal static string Operator(ComparisonEnum comparison)
        {
            switch (comparison)
            {
                case ComparisonEnum.Equals: return "=";
                case ComparisonEnum.NotEquals: return "<>";
                case ComparisonEnum.Like: return "LIKE";
                case ComparisonEnum.NotLike: return "NOT LIKE";
                case ComparisonEnum.GreaterThan: return ">";
                case ComparisonEnum.GreaterOrEquals: return ">=";
                case ComparisonEnum.LessThan: return "<";
                case ComparisonEnum.LessOrEquals: return "<=";
                default: throw new NotSupportedException($"The comparison '{comparison}' has no single value operator.");
            }
        }

        private string BuildCondition(SubWhere where)
        {
            object value = ValueOf(where.Value);
            switch (where.Comparison)
            {
                case ComparisonEnum.In:
                case ComparisonEnum.NotIn:
                    // A literal list goes in as written; otherwise each comma separated item is
                    // quoted on its own.
                    string list = where.LiteralValue || value == null
                        ? FormatValue(value, true)
                        : string.Join(",", value.ToString().Split(',').Select(item => FormatValue(item.Trim(), false)));
                    return $"{where.FieldName} {(where.Comparison == ComparisonEnum.NotIn ? "NOT IN" : "IN")} ({list})";
                case ComparisonEnum.Between:
                case ComparisonEnum.NotBetween:
                    return $"{where.FieldName} {(where.Comparison == ComparisonEnum.NotBetween ? "NOT BETWEEN" : "BETWEEN")} {FormatValue(value, where.LiteralValue)} AND {FormatValue(ValueOf(where.ValueTo), where.LiteralValue)}";
                default:
                    return $"{where.FieldName} {Operator(where.Comparison)} {FormatValue(value, where.LiteralValue)}";
            }
        }

        /// <summary>
        /// A date stays a DateTime; any other value is read as text, so variables are resolved.
        /// </summary>
        private static object ValueOf(QuaberiaObject value)
        {
            if (value == null)
            {
                return null;
            }
            if (value.Value is DateTime)
            {
                return value.Value;
            }
            return (string)value;
        }

        private static string Combine(string left, LogicOperatorEnum logicOperator, string right)
        {
            if (left.Length == 0)
            {
                return right;
            }
            return $"({left} {(logicOperator == LogicOperatorEnum.Or ? "OR" : "AND")} {right})";
        }
    }
}
