using System;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;

namespace Quaberia.Database.SqlBuilder.Objects
{
    /// <summary>
    /// One condition: FieldName, Comparison, Value (and ValueTo for Between). Inside a Where's
    /// SubClauses, LogicOperator joins it to the conditions before it.
    /// </summary>
    [Serializable]
    public class SubWhere
    {
        /// <summary>
        /// How this condition is joined to its neighbour.
        /// </summary>
        public LogicOperatorEnum LogicOperator { get; set; }

        /// <summary>
        /// The field (or expression) compared, as written.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// The comparison operator.
        /// </summary>
        public ComparisonEnum Comparison { get; set; }

        /// <summary>
        /// True puts Value into the query as written; false quotes it as a value.
        /// </summary>
        public bool LiteralValue { get; set; }

        /// <summary>
        /// The value compared with; for In, a comma separated list.
        /// </summary>
        public QuaberiaObject Value { get; set; }

        /// <summary>
        /// The upper bound of Between and NotBetween.
        /// </summary>
        public QuaberiaObject ValueTo { get; set; }
    }
}
