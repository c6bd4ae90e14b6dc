/*
 * Parses token text into a nullable DateTime, treating any casing of null as a null value.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class DateTimeValueToken : ValueToken
	{
		public DateTimeValueToken(string text) : base(text, typeof(DateTime?)) {}

		protected override void initValue(string text)
		{
			var result = default(DateTime);
			var isNull = "null" == text.NullSafeToLowerInvariant();
			// Non-null text goes through DateTime.TryParse, which follows the current culture; if
			// parsing fails, ArgumentException is raised.
			if (!isNull && !DateTime.TryParse(text, out result))
				throw new ArgumentException(
					"Could not understand \"{0}\" as a DateTime value.".FormatWith(text)
				);
			value = isNull ? null as DateTime? : result;
		}
	}
}
