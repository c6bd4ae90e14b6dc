/*
 * A DateTimeRange measured in whole days. Every bound, and every value tested by Includes, is cut
 * to midnight first, so the time of day never affects membership. Text output uses the current
 * culture's short date format.
 */
using System;
using Lorletor.Extensions;

namespace Lorletor.Time
{
    public class DateRange : DateTimeRange
    {
        public static DateRange Empty = new DateRange((DateTime?)null, null);

        /// <summary>
        /// Text that is empty or cannot be parsed gives a null end instead of an exception.
        /// </summary>
        public DateRange(String from, String to) : this(DateTimeUtil.ParseNullable(from), DateTimeUtil.ParseNullable(to))
        {
        }

        public DateRange(DateTime? from, DateTime? to) : base(RemoveTime(from), RemoveTime(to))
        {
        }

        private static DateTime? RemoveTime(DateTime? dateTime)
        {
            // Keeps only the year, month and day, so a value at 18:30 becomes midnight of the same
            // day.
            return dateTime == null ? (DateTime?)null : new DateTime(dateTime.Value.Year, dateTime.Value.Month, dateTime.Value.Day);
        }

        public override Boolean Includes(DateTime? dateTime)
        {
            return base.Includes(RemoveTime(dateTime));
        }

        public override string FromAsText
        {
            get { return From.HasValue ? From.Value.ToShortDateString() : String.Empty; }
        }

        public override string ToAsText
        {
            get { return To.HasValue ? To.Value.ToShortDateString() : String.Empty; }
        }

        public override String ToShortString()
        {
            // A single date is printed when both ends are equivalent or when only one end is set,
            // and neither end set gives an empty string.
            if (FromAndToBothHaveValues)
            {
                if (FromAndToAreEquivalent)
                    return String.Format("{0}", From.Value.ToShortDateString());
                else
                    return String.Format("{0} - {1}", From.Value.ToShortDateString(), To.Value.ToShortDateString());                
            }
            if (From.HasValue)
                return String.Format("{0}", From.Value.ToShortDateString());
            if (To.HasValue)
            {
                return String.Format("{0}", To.Value.ToShortDateString());
            }
            return String.Empty;
        }
    }
}
