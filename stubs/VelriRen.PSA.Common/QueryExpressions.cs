// Stand-in for the query expression tree of the VelriRen service's common library, written from
// its callers in VelriRen.Apis.FindConditions (QueryExpressionBuilder): a property, a constant, the
// comparisons between them and the And/Or joins.
using System;

namespace VelriRen.PSA.Common.Expressions
{
	public abstract class QueryExpression
	{
	}

	public class QueryPropertyExpression : QueryExpression
	{
		public QueryPropertyExpression(string name) { Name = name; }

		public string Name { get; private set; }
	}

	public class QueryConstantExpression : QueryExpression
	{
		public QueryConstantExpression(object value, Type type)
		{
			Value = value;
			Type = type;
		}

		public object Value { get; private set; }

		public Type Type { get; private set; }
	}

	public abstract class QueryBinaryExpression : QueryExpression
	{
		protected QueryBinaryExpression(QueryExpression left, QueryExpression right)
		{
			Left = left;
			Right = right;
		}

		public QueryExpression Left { get; private set; }

		public QueryExpression Right { get; private set; }
	}

	public abstract class QueryLogicalOperatorExpression : QueryBinaryExpression
	{
		protected QueryLogicalOperatorExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public abstract class QueryComparisonOperatorExpression : QueryBinaryExpression
	{
		protected QueryComparisonOperatorExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryAndExpression : QueryLogicalOperatorExpression
	{
		public QueryAndExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryOrExpression : QueryLogicalOperatorExpression
	{
		public QueryOrExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryEqualToExpression : QueryComparisonOperatorExpression
	{
		public QueryEqualToExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryNotEqualToExpression : QueryComparisonOperatorExpression
	{
		public QueryNotEqualToExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryLessThanExpression : QueryComparisonOperatorExpression
	{
		public QueryLessThanExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryLessThanOrEqualToExpression : QueryComparisonOperatorExpression
	{
		public QueryLessThanOrEqualToExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryGreaterThanExpression : QueryComparisonOperatorExpression
	{
		public QueryGreaterThanExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryGreaterThanOrEqualToExpression : QueryComparisonOperatorExpression
	{
		public QueryGreaterThanOrEqualToExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryContainsExpression : QueryComparisonOperatorExpression
	{
		public QueryContainsExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryNotContainsExpression : QueryComparisonOperatorExpression
	{
		public QueryNotContainsExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryLikeExpression : QueryComparisonOperatorExpression
	{
		public QueryLikeExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}

	public class QueryNotLikeExpression : QueryComparisonOperatorExpression
	{
		public QueryNotLikeExpression(QueryExpression left, QueryExpression right) : base(left, right) { }
	}
}
