using System;
using Quaberia.Database.SqlBuilder.Enums;

namespace Quaberia.Database.SqlBuilder.Objects
{
    /// <summary>
    /// A join: JoinType ToTable [ToTableAlias] ON FromTable.FromColumn Comparison
    /// (ToTableAlias or ToTable).ToColumn. ToColumn may carry further conditions after the column.
    /// </summary>
    [Serializable]
    public class Join
    {
        public Join()
        {
            Comparison = ComparisonEnum.Equals;
        }

        public JoinTypeEnum JoinType { get; set; }

        /// <summary>
        /// The table (or alias) already in the query.
        /// </summary>
        public string FromTable { get; set; }

        public string FromColumn { get; set; }

        /// <summary>
        /// The table joined.
        /// </summary>
        public string ToTable { get; set; }

        /// <summary>
        /// The name the joined table goes by in the query; empty for none.
        /// </summary>
        public string ToTableAlias { get; set; }

        public string ToColumn { get; set; }

        /// <summary>
        /// The operator between the two columns; Equals unless set.
        /// </summary>
        public ComparisonEnum Comparison { get; set; }
    }
}
