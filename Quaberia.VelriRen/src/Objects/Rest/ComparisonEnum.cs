/*
 * Thirteen operators for REST query conditions; ReferenceHelper pairs In with a parenthesised,
 * comma-separated list of ids.
 */
namespace Quaberia.VelriRen.Objects.Rest
{
    public enum ComparisonEnum
    {
        Equals,
        Contains,
        GreaterThan,
        GreaterThanOrEqual,
        In,
        Like,
        LessThan,
        LessThanOrEqual,
        NotEqual,
        NotContains,
        NotIn,
        NotLike,
        IsNull
    }
}
