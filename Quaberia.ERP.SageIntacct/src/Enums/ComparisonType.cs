/*
 * Thirteen comparison operators, numbered 0 (EqualTo) to 12 (IsNotNull) by order; the default is
 * EqualTo.
 */
namespace Quaberia.ERP.SageIntacct.Enums
{
    public enum ComparisonType
    {
        EqualTo,
        NotEqualTo,
        LessThan,
        LessThanOrEqualTo,
        GreaterThan,
        GreaterThanOrEqualTo,
        Between,
        In,
        NotIn,
        Like,
        NotLike,
        IsNull,
        IsNotNull
    }
}
