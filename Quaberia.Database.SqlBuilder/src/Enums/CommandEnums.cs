using System;

namespace Quaberia.Database.SqlBuilder.Enums
{
    /// <summary>
    /// Indicates the unit of the quantity eligible to display. It can be a number or a percent.
    /// </summary>
    /// <example>TopUnitEnum.Records or TopUnitEnum.Percent.</example>
    public enum TopUnitEnum
    {
        /// <summary>
        /// Records counts rows; Percent reads the same quantity as a share of rows.
        /// </summary>
        Records,
        Percent
    }

    /// <summary>
    /// Indicates the type of the joining (where the joining appears within the SQL query).
    /// </summary>
    /// <example>JoinTypeEnum.InnerJoin or JoinTypeEnum.OuterJoin.</example>
    [Serializable]
    public enum JoinTypeEnum
    {
        InnerJoin,
        OuterJoin,
        LeftJoin,
        RightJoin,
        // The names the Sage 200 v12 part uses.
        Inner = InnerJoin,
        Outer = OuterJoin,
        OuterLeft = LeftJoin,
        OuterRight = RightJoin,
        FullOuterJoin = OuterJoin
    }

    /// <summary>
    /// Logical operator for combining conditions.
    /// </summary>
    /// <example>AND or OR.</example>
    [Serializable]
    public enum LogicOperatorEnum
    {
        And,
        Or,
        // The name the Sage 200 v12 part uses.
        OrOperator = Or
    }

    /// <summary>
    /// Comparison operator.
    /// </summary>
    /// <example>Equals, NotEquals, ...</example>
    [Serializable]
    public enum ComparisonEnum
    {
        /// <summary>
        /// Values start at 1, so a default of zero matches no operator; the following members count
        /// up from here.
        /// </summary>
        Equals = 1,
        NotEquals,
        Like,
        NotLike,
        GreaterThan,
        GreaterOrEquals,
        LessThan,
        LessOrEquals,
        In,
        NotIn,
        /// <summary>
        /// Between and NotBetween compare against two bounds rather than one value.
        /// </summary>
        Between,
        NotBetween,
        // The names the Sage 200 v12 part uses.
        Equal = Equals,
        EqualTo = Equals,
        NotEqualTo = NotEquals,
        MoreThan = GreaterThan,
        GreaterThanEquals = GreaterOrEquals,
        GreaterThanOrEqual = GreaterOrEquals,
        GreaterThanOrEqualTo = GreaterOrEquals,
        GreaterThanOrEquals = GreaterOrEquals,
        MoreThanOrEqualTo = GreaterOrEquals
    }

    /// <summary>
    /// Sorting kind.
    /// </summary>
    public enum SortingEnum
    {
        Ascending,
        Descending
    }
}
