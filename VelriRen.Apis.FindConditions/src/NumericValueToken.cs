/*
 * Parses token text into a nullable decimal, treating any casing of null as a null value.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class NumericValueToken : ValueToken
	{
		public NumericValueToken(string text) : base(text, typeof(decimal?)) {}

		protected override void initValue(string text)
		{
			var result = default(decimal);
			var isNull = "null" == text.NullSafeToLowerInvariant();
			// Non-null text goes through decimal.TryParse with current-culture rules, so "-12.5"
			// becomes -12.5m; if parsing fails, ArgumentException is raised.
			if (!isNull && !decimal.TryParse(text, out result))
				throw new ArgumentException("Could not understand \"{0}\" as a numeric value.".FormatWith(text));
			value = isNull ? null as decimal? : result;
		}
	}
}
