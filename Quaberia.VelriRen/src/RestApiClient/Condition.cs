/*
 * One filter clause for a query: a field, a comparison, a value, and the logic operator that links
 * it to the previous clause. The clause renders itself as text for the query parameters.
 * GetComparison supplies the operator token for every form. JoinConditions in the REST client
 * ignores LogicOperator on the first clause.
 */
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.RestApiClient
{
	public class Condition
	{
		public LogicOperatorEnum LogicOperator { get; set; }
		public string Field { get; set; }
		public ComparisonEnum Comparison { get; set; }
		public QuaberiaObject Value { get; set; }

		public Condition()
		{
			LogicOperator = LogicOperatorEnum.And;
			Field = string.Empty;
			Comparison = ComparisonEnum.Equals;
			Value = new QuaberiaObject();
		}

		/// <summary>
		/// The value goes through QuaberiaObject's explicit string conversion. For example, Field
		/// "id" with GreaterThan gives "id &gt; " followed by that text.
		/// </summary>
		public string GetQueryStringParameter()
		{
			return Field + " " + GetComparison() + " " + (string)Value;
		}

		/// <summary>
		/// This form matches on the field caption and then compares the value. Unlike the standard
		/// form, it uses Value's ToString. For example, Field "Region" with NotEqual gives
		/// caption="Region" AND value != followed by the value.
		/// </summary>
		public string GetCustomFieldQueryStringParameter()
		{
			return $"caption=\"{Field}\" AND value {GetComparison()} {Value}";
		}

		public override string ToString()
		{
			return Field + " " + GetComparison() + " " + Value.ToString();
		}

		/// <summary>
		/// Equals and any enum value not listed here both fall through to "=".
		/// </summary>
		private string GetComparison()
		{
			switch (Comparison)
			{
				case ComparisonEnum.Contains:
					{
						return "contains";
					}
				case ComparisonEnum.GreaterThan:
					{
						return ">";
					}
				case ComparisonEnum.GreaterThanOrEqual:
					{
						return ">=";
					}
				case ComparisonEnum.In:
					{
						return "in";
					}
				case ComparisonEnum.LessThan:
					{
						return "<";
					}
				case ComparisonEnum.LessThanOrEqual:
					{
						return "<=";
					}
				case ComparisonEnum.Like:
					{
						return "like";
					}
				case ComparisonEnum.NotContains:
					{
						return "not contains";
					}
				case ComparisonEnum.NotEqual:
					{
						return "!=";
					}
				case ComparisonEnum.NotIn:
					{
						return "not in";
					}
				case ComparisonEnum.NotLike:
					{
						return "not like";
					}
				default:
					{
						return "=";
					}
			}
		}
	}
}
