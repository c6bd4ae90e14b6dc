/*
 * Names value categories in lowercase and checks a parsed value's category against an optional
 * expected one.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public static class ValueTypeExtensions
	{
		public static string Name(this FindConditionsType type)
		{
			return type.ToString().ToLowerInvariant();
		}

		/// <summary>
		/// A null expected accepts anything; Numeric against Text throws "Expected a numeric value,
		/// not a text."
		/// </summary>
		public static void EnsureTypeIsNullOrMatches(this FindConditionsType? expected, FindConditionsType actual)
		{
			if(expected.HasValue && expected != actual)
				throw new UnexpectedValueTypeException("Expected a {0} value, not a {1}.".FormatWith(expected.Value.Name(), actual.Name()));
		}
	}
}
