// Stand-in for the Sage 200 SDK (Sage.Common): how queries compare, combine and join.
namespace Sage.Common.Data
{
	public enum FilterOperator { Equal, Equals = Equal, NotEqual, GreaterThan, GreaterThanEquals, GreaterThanOrEqual = GreaterThanEquals, LessThan, LessThanEquals, LessThanOrEqual = LessThanEquals, Like, In, IsNull, IsNotNull }

	public enum LogicalOperator { And, Or }

	public enum JoinType { Inner, InnerJoin = Inner, Left, LeftJoin = Left, LeftOuter = Left, LeftOuterJoin = Left, Outer = Left, Right, CrossJoin }
}
