using System;

namespace Quaberia.Ecommerce.Magento
{
	internal static class DateTimeExtensions
	{
		/// <summary>The UTC time in the time zone given.</summary>
		public static DateTime ConvertFromUtc(this DateTime utc, TimeZoneInfo timeZone)
		{
			return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), timeZone);
		}
	}
}
