using System;

namespace Quaberia.SAAS.ShipStation.Helpers
{
    /// <summary>
    /// Helper functions for working with dates
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// Both zones are looked up on first use and then reused.
        /// </summary>
        private static TimeZoneInfo _pstTimeZone;

        private static TimeZoneInfo _localTimeZone;

        /// <summary>
        /// Converts a PS time to local time.
        /// </summary>
        /// <param name="psTime">The ps time.</param>
        /// <returns></returns>
        public static DateTime PstToLocalTime(DateTime psTime)
        {
            GetTimeZones();
            // ConvertTime throws ArgumentException when psTime.Kind is Local or Utc, because
            // neither matches the Pacific source zone. Pass Unspecified.
            return TimeZoneInfo.ConvertTime(psTime, _pstTimeZone, _localTimeZone);
        }

        /// <summary>
        /// Converts localtime to a PST time.
        /// </summary>
        /// <param name="localTime">The local time.</param>
        /// <returns></returns>
        public static DateTime LocalTimeToPst(DateTime localTime)
        {
            GetTimeZones();
            return TimeZoneInfo.ConvertTime(localTime, _localTimeZone, _pstTimeZone);
        }

        /// <summary>
        /// Gets the time zones.
        /// </summary>
        private static void GetTimeZones()
        {
            if (_pstTimeZone == null)
            {
                // This is a Windows zone id and it covers daylight saving too.
                // FindSystemTimeZoneById throws TimeZoneNotFoundException where the id is absent.
                _pstTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time");
            }

            if (_localTimeZone == null)
            {
                _localTimeZone = TimeZoneInfo.Local;
            }
        }
    }
}
