using System;
using System.Globalization;

namespace Quaberia.Ecommerce.AmazonSpApi.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The date in UTC as the Selling Partner API takes it, e.g. 2024-01-02T03:04:05.678Z.
        /// </summary>
        public static string ToAmazonFormat(this DateTime date)
        {
            return date.ToUniversalTime().ToString(Consts.DateFormat, CultureInfo.InvariantCulture);
        }
    }
}
