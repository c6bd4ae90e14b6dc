/*
 * Maps each truth-value match type to the SQL comparison operator or null test it stands for, such
 * as GreaterThanOrEqualTo to ">=".
 */
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions
{
	public static class TruthValueMatchTypeEnumExtensions
	{
		public static string GetTruthValueMatchTypeEnumSqlString(this TruthValueMatchTypeEnum truthValueMatchTypeEnum)
		{
			// Any enum value without a case below gets an empty string.
			var result = string.Empty;

			switch (truthValueMatchTypeEnum)
			{
				case TruthValueMatchTypeEnum.Equals:
					result = "=";
					break;
				case TruthValueMatchTypeEnum.Contains:
					// Only the LIKE keyword is returned. Any wildcards in the matched pattern must
					// come from the caller.
					result = "LIKE";
					break;
				case TruthValueMatchTypeEnum.GreaterThan:
					result = ">";
					break;
				case TruthValueMatchTypeEnum.GreaterThanOrEqualTo:
					result = ">=";
					break;
				case TruthValueMatchTypeEnum.LessThan:
					result = "<";
					break;
				case TruthValueMatchTypeEnum.LessThanOrEqualTo:
					result = "<=";
					break;
				case TruthValueMatchTypeEnum.IsNotNull:
					result = "IS NOT NULL";
					break;
				case TruthValueMatchTypeEnum.IsNull:
					result = "IS NULL";
					break;
			}

			return result;
		}
	}
}
