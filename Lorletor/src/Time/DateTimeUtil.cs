using System;
using System.Globalization;
using Lorletor.Util;

namespace Lorletor.Time
{
    public static class DateTimeUtil
    {
        /// <summary>
        /// Null, empty or unparseable text gives null instead of an exception; parsing follows the
        /// current culture.
        /// </summary>
        public static DateTime? ParseNullable(string text)
        {
            DateTime parse;
            if (DateTime.TryParse(text, out parse))
                return parse;
            return null;
        }
        
        /// <summary>
        /// Gets the first month for a given quarter.
        /// </summary>
        /// <param name="quarter">The quarter (Q1, Q2, Q3, Q4).</param>
        /// <returns>A month from 1 - 12.</returns>
        public static int GetFirstMonthOfQuarter(int quarter)
        {
            // Check.Require guards the range before the arithmetic, so 0 or 5 never reach it.
            Check.Require(quarter >= 1 && quarter <= 4, "The quarter must be 1, 2, 3, or 4.");
            // Quarters map to months 1, 4, 7 and 10, e.g. quarter 3 gives ((3 - 1) * 3) + 1 = 7.
            return ((quarter - 1)*3) + 1;
        }

        /// <summary>
        /// Gets month name from the month integer.
        /// </summary>
        /// <param name="month">The month to retrieve.</param>
        /// <returns>The name. Throws an exception if a bad integer is supplied.</returns>
        public static string GetMonthName(int month)
        {
            // Names follow the current culture, so the same number gives different text under a
            // different thread culture.
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }

        /// <summary>
        /// Gets abbreviated month name from month integer.
        /// </summary>
        /// <param name="month">The month to retrieve.</param>
        /// <returns>The name. Throws an exception if a bad integer is supplied.</returns>
        public static string GetAbbreviatedMonthName(int month)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month);
        }
    }
}
