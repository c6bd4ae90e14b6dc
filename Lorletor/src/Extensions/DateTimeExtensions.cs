/*
 * Extension methods that return a new DateTime with its date or time part replaced, moved to the
 * start or end of a day, month, quarter or year, or compared by parts. Nearly every time setter
 * ends in the five-argument SetTime, and every date setter ends in the three-argument SetDate;
 * each builds a new value that keeps the other half of the original. The end-of-period methods
 * first move to a period start, step forward, then step back, so AddMonths never has to clamp a
 * day.
 */
using System;

namespace Lorletor.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime SetTimeFrom(this DateTime original, DateTime other)
        {
            return original.SetTime(other.Hour, other.Minute, other.Second, other.Millisecond);
        }

        /// <summary>
        /// The fixed date prefix lets DateTime.Parse read a bare time string, and only the parsed
        /// time parts are kept. A string the current culture cannot parse throws FormatException.
        /// </summary>
        public static DateTime SetTime(this DateTime original, string timeString)
        {
            return original.SetTimeFrom(DateTime.Parse("1/2/2004 " + timeString));
        }

        public static DateTime SetTime(this DateTime original, int newHour)
        {
            return original.SetTime(newHour, 0);
        }

        public static DateTime SetTime(this DateTime original, int newHour, int newMinute)
        {
            return original.SetTime(newHour, newMinute, 0);
        }
        
        public static DateTime SetTime(this DateTime original, int newHour, int newMinute, int newSecond)
        {
            return original.SetTime(newHour, newMinute, newSecond, 0);
        }

        /// <summary>
        /// Out-of-range parts, such as an hour of 24, make the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime SetTime(this DateTime original, int newHour, int newMinute, int newSecond, 
                                       int newMillisecond)
        {
            return new DateTime(original.Year, original.Month, original.Day, newHour, newMinute, newSecond,
                                newMillisecond);
        }

        public static DateTime SetTimeToTheBeginningOfTheDay(this DateTime original)
        {
            return original.SetTime(0);
        }

        public static DateTime SetTimeToTheEndOfTheDay(this DateTime original)
        {
            // For 2004-03-15 14:20, this goes to 03-15 00:00, then 03-16 00:00, then 2004-03-15
            // 23:59:59.999.
            return original.SetTimeToTheBeginningOfTheDay().AddDays(1).AddMilliseconds(-1);
        }

        public static DateTime SetDateToTheFirstDayOfTheMonth(this DateTime original)
        {
            return new DateTime(original.Year, original.Month, 1, original.Hour, original.Minute, original.Second,
                                original.Millisecond);
        }

        public static DateTime SetDateToTheLastDayOfTheMonth(this DateTime original)
        {
            // Starting from day 1 keeps AddMonths from clamping: February 2004 goes Feb 1, then
            // Mar 1, then Feb 29, with the time of day kept.
            return SetDateToTheFirstDayOfTheMonth(original).AddMonths(1).AddDays(-1);
        }

        public static DateTime SetDateFrom(this DateTime original, DateTime other)
        {
            return original.SetDate(other.Year, other.Month, other.Day);
        }

        public static DateTime SetDate(this DateTime original, string dateString)
        {
            return original.SetDateFrom(DateTime.Parse(dateString));
        }

        public static DateTime SetDate(this DateTime original, int newYear, int newMonth, int newDay)
        {
            return new DateTime(newYear, newMonth, newDay, original.Hour, original.Minute, original.Second,
                                original.Millisecond);
        }

        public static DateTime SetDateToTheFirstDayOfTheQuarter(this DateTime original)
        {
            // August is in quarter 3, so (3 - 1) * 3 + 1 gives month 7.
            int newMonth = ((original.GetQuarter() - 1) * 3) + 1;

            return original.SetDate(original.Year, newMonth, 1);
        }

        public static DateTime SetDateToTheLastDayOfTheQuarter(this DateTime original)
        {
            // Three months ahead lies in the next quarter, and that quarter's first day minus one
            // day is this quarter's last day: Nov 30 goes to Feb 28, then Jan 1, then Dec 31.
            return original.AddMonths(3).SetDateToTheFirstDayOfTheQuarter().AddDays(-1);
        }

        public static DateTime SetDateToTheFirstDayOfTheYear(this DateTime original)
        {
            return original.SetDate(original.Year, 1, 1);
        }

        public static DateTime SetDateToTheLastDayOfTheYear(this DateTime original)
        {
            return original.SetDateToTheFirstDayOfTheYear().AddYears(1).AddDays(-1);
        }

        public static bool HasSameDateAs(this DateTime thisDate, DateTime otherDate)
        {
            return thisDate.Year == otherDate.Year &&
                   thisDate.Month == otherDate.Month &&
                   thisDate.Day == otherDate.Day;
        }

        /// <summary>
        /// Ticks below one millisecond are not compared.
        /// </summary>
        public static bool HasSameTimeAs(this DateTime thisTime, DateTime otherTime)
        {
            return thisTime.Hour == otherTime.Hour &&
                   thisTime.Minute == otherTime.Minute &&
                   thisTime.Second == otherTime.Second &&
                   thisTime.Millisecond == otherTime.Millisecond;
        }

        public static int GetQuarter(this DateTime dateTime)
        {
            // Month 4 gives 4/12*4 = 1.33, which rounds up to quarter 2; month 3 gives exactly
            // 1.0, so quarter 1.
            return (int) Math.Ceiling((dateTime.Month/12.0)*4.0);
        }


        public static string GetMonthName(this DateTime dateTime)
        {
            // The name comes from the current culture's month names.
            return dateTime.ToString("MMMM");
        }

        public static string GetAbbreviatedMonthName(this DateTime dateTime)
        {
            return dateTime.ToString("MMM");
        }
    }
}
