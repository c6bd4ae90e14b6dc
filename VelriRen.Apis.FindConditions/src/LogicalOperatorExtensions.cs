/*
 * Ranks a logical operator by its enum value: lower underlying values receive higher precedence.
 */
using System;

namespace VelriRen.Apis.FindConditions
{
	public static class LogicalOperatorExtensions
	{
		public static int GetPrecedence(this LogicalOperator @operator)
		{
			var length = Enum.GetValues(typeof(LogicalOperator)).Length;
			return length - (int)@operator;
		}
	}
}
