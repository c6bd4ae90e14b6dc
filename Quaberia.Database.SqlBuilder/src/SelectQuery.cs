using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.Database.SqlBuilder
{
    /// <summary>
    /// A SELECT statement: SELECT Columns FROM Tables, then Joins, WHERE from WhereClause,
    /// GROUP BY and ORDER BY. Several tables are listed comma separated.
    /// </summary>
    [Serializable]
    public class SelectQuery : BaseQuery
    {
        public SelectQuery()
        {
            Columns = new List<string>();
            Tables = new List<string>();
            Joins = new List<Join>();
            WhereClause = new List<WhereClause>();
            GroupBy = new List<string>();
            OrderBy = new List<OrderBy>();
        }

        /// <summary>
        /// The selected columns, as written (e.g. "tVendor.sName" or "x.y AS z").
        /// </summary>
        public List<string> Columns { get; set; }

        /// <summary>
        /// The tables of the FROM list.
        /// </summary>
        public List<string> Tables { get; set; }

        /// <summary>
        /// Joins, in order, after the FROM list.
        /// </summary>
        public List<Join> Joins { get; set; }

        /// <summary>
        /// The groups of conditions of the WHERE statement.
        /// </summary>
        public List<WhereClause> WhereClause { get; set; }

        /// <summary>
        /// The GROUP BY columns.
        /// </summary>
        public List<string> GroupBy { get; set; }

        /// <summary>
        /// The ORDER BY fields, in order.
        /// </summary>
        public List<OrderBy> OrderBy { get; set; }

        /// <summary>
        /// Generates the SELECT statement.
        /// </summary>
        /// <returns>The SQL text.</returns>
        public override string GenerateQuery()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ").Append(string.Join(", ", Columns));
            sql.Append(" FROM ").Append(string.Join(", ", Tables));

            foreach (Join join in Joins)
            {
                string toTable = string.IsNullOrEmpty(join.ToTableAlias) ? join.ToTable : join.ToTableAlias;
                sql.Append(' ').Append(JoinKeyword(join.JoinType)).Append(' ').Append(join.ToTable);
                if (!string.IsNullOrEmpty(join.ToTableAlias))
                {
                    sql.Append(' ').Append(join.ToTableAlias);
                }
                sql.Append($" ON {join.FromTable}.{join.FromColumn} {Operator(join.Comparison)} {toTable}.{join.ToColumn}");
            }

            string where = BuildWhereStatement(WhereClause);
            if (where.Length > 0)
            {
                sql.Append(" WHERE ").Append(where);
            }

            if (GroupBy.Count > 0)
            {
                sql.Append(" GROUP BY ").Append(string.Join(", ", GroupBy));
            }

            if (OrderBy.Count > 0)
            {
                sql.Append(" ORDER BY ").Append(string.Join(", ", OrderBy.Select(o => o.FieldName + (o.SortOrder == SortingEnum.Descending ? " DESC" : " ASC"))));
            }

            return sql.ToString();
        }

        private static string JoinKeyword(JoinTypeEnum joinType)
        {
            switch (joinType)
            {
                case JoinTypeEnum.LeftJoin: return "LEFT JOIN";
                case JoinTypeEnum.RightJoin: return "RIGHT JOIN";
                case JoinTypeEnum.OuterJoin: return "FULL OUTER JOIN";
                default: return "INNER JOIN";
            }
        }
    }
}
