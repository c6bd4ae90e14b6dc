using Quaberia.Core.Helpers;

namespace WeltaFen.Sage200V12.Helpers
{
	/// <summary>
	/// Value conversions the v12 tasks call as extensions.
	/// </summary>
	public static class ValueExtensions
	{
		public static decimal ToDecimal(this double? value)
		{
			return ValueHelper.ToDecimal(value);
		}

		public static string InsertValue(this string value, string existingValue)
		{
			return ValueHelper.InsertValue(value, existingValue);
		}
	}
}
