using System;

namespace Lorletor.Time
{
    /// <summary>
    /// Contains utility methods for dealing with TimeSpans.
    /// </summary>
    public static class TimeSpanUtil
    {
        /// <summary>
        /// Of the format: 10:00 AM OR 10:00
        /// </summary>
        public static TimeSpan ParseTimeOfDay(string time)
        {
            // The date prefix is valid whether the culture reads month or day first. Only the time
            // of day is returned, and unparseable input throws FormatException.
            return DateTime.Parse("1/2/2004 " + time).TimeOfDay;
        }

        public static TimeSpan GetCurrentTimeOfDay()
        {
            // This is local time of day, not UTC.
            return DateTime.Now.TimeOfDay;
        }
    }
}
