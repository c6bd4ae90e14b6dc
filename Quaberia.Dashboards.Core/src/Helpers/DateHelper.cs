/*
 * Returns the start and end of the current or a given day, week, month and year as strings, by
 * default in yyyy-MM-dd HH:mm:ss form. Each end is the start of the next period, so for example
 * GetDayEnd gives midnight of tomorrow, usable as an exclusive upper bound. Overloads without a
 * date use the local DateTime.Now.
 */
using System;
using System.Globalization;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.Helpers
{
    public static class DateHelper
    {
        private const string DefaultDateFormat = "yyyy-MM-dd HH:mm:ss";

        public static string GetDayStart(string dateFormat = DefaultDateFormat)
        {
            return GetDayStart(DateTime.Now, dateFormat);
        }

        public static string GetDayStart(DateTime date, string dateFormat = DefaultDateFormat)
        {
            // Rebuilding from year, month and day drops the time. Invariant culture keeps the
            // digits and separators independent of the user's culture.
            return new DateTime(date.Year, date.Month, date.Day).ToString(dateFormat, CultureInfo.InvariantCulture);
        }

        public static string GetDayEnd(string dateFormat = DefaultDateFormat)
        {
            return GetDayStart(DateTime.Now.AddDays(1), dateFormat);
        }

        public static string GetWeekStart(string dateFormat = DefaultDateFormat)
        {
            return GetWeekStart(DateTime.Now, dateFormat);
        }

        public static string GetWeekStart(DateTime date, string dateFormat = DefaultDateFormat)
        {
            int CalculateOffsetToFirstDayOfWeek()
            {
                CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The week start follows the current thread culture's first day of week. Example:
                // a Wednesday (3) with Monday (1) as first day gives offset 2, so the week starts
                // two days back.
                int offset = (int)date.DayOfWeek - (int)currentCulture.DateTimeFormat.FirstDayOfWeek;
                if (offset < 0)
                {
                    // A negative offset wraps around, e.g. Sunday (0) with a Monday start gives
                    // -1, which becomes 6.
                    offset += 7;
                }

                return offset;
            }

            // Date drops the time after moving back, so the result is midnight.
            return date.AddDays(-CalculateOffsetToFirstDayOfWeek()).Date.ToString(dateFormat, CultureInfo.InvariantCulture);
        }

        public static string GetWeekEnd(string dateFormat = DefaultDateFormat)
        {
            // Moving a week forward and taking that week's start gives the first day of next week.
            return GetWeekStart(DateTime.Now.AddDays(7), dateFormat);
        }

        public static string GetMonthStart(string dateFormat = DefaultDateFormat)
        {
            return GetMonthStart(DateTime.Now, dateFormat);
        }

        public static string GetMonthStart(DateTime date, string dateFormat = DefaultDateFormat)
        {
            return new DateTime(date.Year, date.Month, 1).ToString(dateFormat, CultureInfo.InvariantCulture);
        }

        public static string GetMonthEnd(string dateFormat = DefaultDateFormat)
        {
            // AddMonths may clamp the day, e.g. the 31st to the end of a shorter month, but only
            // the year and month are kept, so the result is the first of next month.
            return GetMonthStart(DateTime.Now.AddMonths(1), dateFormat);
        }

        public static string GetYearStart(MonthEnum yearStartMonth, string dateFormat = DefaultDateFormat)
        {
            return GetYearStart(DateTime.Now, yearStartMonth, dateFormat);
        }

        public static string GetYearStart(DateTime date, MonthEnum yearStartMonth, string dateFormat = DefaultDateFormat)
        {
            // (int)yearStartMonth is used as the month number. Example with April as year start: a
            // date in February of year Y belongs to the year starting 1 April of Y-1, while a date
            // in May of Y gives 1 April of Y.
            if (date.Month < (int)yearStartMonth)
            {
                return new DateTime(date.Year - 1, (int)yearStartMonth, 1).ToString(dateFormat, CultureInfo.InvariantCulture);
            }
            else
            {
                return new DateTime(date.Year, (int)yearStartMonth, 1).ToString(dateFormat, CultureInfo.InvariantCulture);
            }
        }

        public static string GetYearEnd(MonthEnum yearStartMonth, string dateFormat = DefaultDateFormat)
        {
            // Adding one year and reusing GetYearStart gives the start of the following year.
            return GetYearStart(DateTime.Now.AddYears(1), yearStartMonth, dateFormat);
        }
    }
}
