using System;
using System.Linq;
using Lorletor.DomainDrivenDesign;

namespace Lorletor.Time
{
    /// <summary>
    /// An immutable range with inclusive bounds. A null bound leaves that side open.
    /// </summary>
    public class DateTimeRange : ValueObject
    {
        private readonly DateTime? _from;
        private readonly DateTime? _to;

        public DateTimeRange(string from, string to) : this(DateTimeUtil.ParseNullable(from), DateTimeUtil.ParseNullable(to)) { }
        public DateTimeRange(DateTime? from, DateTime? to)
        {
            // Validate the timespan range
            if (from != null && to != null && to.Value < from.Value)
            {
                // Equal bounds are accepted; only To earlier than From is rejected. When either
                // bound is null, no check is made.
                throw new ToDateTimeIsPriorToFromDateTimeException(from.Value, to.Value);
            }

            _from = from;
            _to   = to;
        }

        /// <summary>
        /// Range definition: From [inclusive] (null means unbounded range), i.e. From="01/01/2010 12:00:59 PM" means [12:00:59 01/01/2010, unbounded]
        /// </summary>
        [ValueItem]
        public DateTime? From { get { return _from; } }

        /// <summary>
        /// Range definition: To [inclusive] (null means unbounded range), i.e.   To="12/31/2010 12:00:59 PM" means [unbounded, 12:00:59 12/31/2010]
        /// </summary>
        [ValueItem]
        public DateTime? To { get { return _to; } }

        /// <summary>
        /// The From time as text. If From is null, returns an empty string.
        /// </summary>
        public virtual string FromAsText
        {
            get
            {
                // This uses the current culture's short formats, so seconds and milliseconds are
                // not shown.
                return From != null ? string.Format("{0} {1}", From.Value.ToShortDateString(), From.Value.ToShortTimeString()) : string.Empty;
            }
        }

        /// <summary>
        /// The To time as text. If To is null, returns an empty string.
        /// </summary>
        public virtual string ToAsText { get { return To != null ? string.Format("{0} {1}", To.Value.ToShortDateString(), To.Value.ToShortTimeString()) : string.Empty; } }

        /// <summary>
        /// Indicates whether or not the range is empty, which is equivalent to "FromAndToAreBothNull".
        /// </summary>
        public bool IsEmpty { get { return FromAndToAreBothNull; } }

        /// <summary>
        /// Indicates whether the values for both From and To are null (in which case this is an empty range).
        /// </summary>
        public bool FromAndToAreBothNull { get { return !(From != null || To != null); } }

        /// <summary>
        /// Indicates whether the values for both From and To are non-null.
        /// </summary>
        public bool FromAndToBothHaveValues { get { return From != null && To != null; } }

        /// <summary>
        /// Indicates whether the values for From and To time are equivalent.
        /// </summary>
        public bool FromAndToAreEquivalent { get { return From == To; } }

        /// <summary>
        /// Indicates whether the values for From and To are on the same day.
        /// </summary>
        public bool FromAndToAreDateEquivalent { get { return FromAndToBothHaveValues && !FromAndToAreEquivalent && From.Value.Date == To.Value.Date; } }

        /// <summary>
        /// Indicates whether the values for From and To, given FromAndToAreDateEquivalent is true, differ only by time.
        /// </summary>
        public bool FromAndToDifferOnlyByTime { get { return !FromAndToAreEquivalent && FromAndToAreDateEquivalent; } }

        /// <summary>
        /// Indicates whether the current DateTime (DateTime.Now) is inside the range, inclusively.
        /// </summary>
        public bool IncludesNow()
        {
            // This compares against local time, not UTC.
            return Includes(DateTime.Now);
        }

        /// <summary>
        /// Indicates whether the provided DateTime is inside the range, inclusively.
        /// </summary>
        public virtual bool Includes(DateTime? dateTime)
        {
            // A null value is never included, whatever the bounds are.
            if (dateTime == null) return false;

            if (From != null && To != null)
            {
                if (dateTime.Value >= From.Value && dateTime.Value <= To.Value) return true;
            }
            else if (From != null)
            {
                if (dateTime.Value >= From.Value) return true;
            }
            else if (To != null)
            {
                if (dateTime.Value <= To.Value) return true;
            }

            // With both bounds null, nothing is included, even though neither side is limited.
            return false;
        }

        public static DateTimeRange Empty = new DateTimeRange((DateTime?)null, (DateTime?)null);

        /// <summary>
        /// Returns the string representation of the range, "From - To"
        /// </summary>
        public override string ToString()
        {
            // A null bound prints as empty, e.g. "[, 12/31/2010 12:00:59 PM]".
            return string.Format("[{0}, {1}]", From, To);
        }


        public virtual string ToShortString()
        {
            if (FromAndToBothHaveValues)
            {
                // When From equals To, only the date is printed and the time is hidden.
                if      (FromAndToAreEquivalent)          return string.Format("{0}",                                    From.Value.ToShortDateString());
                else if (FromAndToDifferOnlyByTime)       return string.Format("{0} {1} - {2}",                          From.Value.ToShortDateString(), From.Value.ToShortTimeString(), To.Value.ToShortTimeString());
                else                                      return string.Format("{0} {1} - {2} {3}", From.Value.ToShortDateString(), From.Value.ToShortTimeString(), To.Value.ToShortDateString(), To.Value.ToShortTimeString());
            }
            else if (From != null)
            {
                // A range with only one bound prints just that value, without showing which side
                // is open.
                return string.Format("{0} {1}", From.Value.ToShortDateString(), From.Value.ToShortTimeString());
            }
            else if (To != null)
            {
                return string.Format("{0} {1}", To.Value.ToShortDateString(), To.Value.ToShortTimeString());
            }
            else return string.Empty;
        }
    }

    public class YearlyDateTimeRange : DateTimeRange
    {
        /// <summary>
        /// Every bound is moved onto this year so that comparisons ignore the year. 1900 is not a
        /// leap year.
        /// </summary>
        protected const int BaseYear = 1900;
        protected static readonly DateTime BaseDateTime = new DateTime(BaseYear, 1, 1, 0, 0, 0, 0);

        public YearlyDateTimeRange(string from, string to) : this(ParsePotentiallyYearlessDateTimeString(from), ParsePotentiallyYearlessDateTimeString(to)) { }
        /// <summary>
        /// The year is removed before the base constructor validates the bounds, so From must fall
        /// before To within one calendar year. A range such as Dec 1 to Jan 31 throws.
        /// </summary>
        public YearlyDateTimeRange(DateTime? from, DateTime? to) : base(RemoveYear(from), RemoveYear(to)) {}

        protected static DateTime ParsePotentiallyYearlessDateTimeString(string yearlessDateTime)
        {
            string errorString = "Could not parse \"{0}\" as a DateTime. Make sure the string is parseable as a DateTime, or as two ints in a \"MM/DD\" format.";

            DateTime dt;
            // Strings containing a year parse here, and that year is later dropped by RemoveYear.
            // A bare "3/15" may also parse here, taking the current year.
            if (DateTime.TryParse(yearlessDateTime, out dt)) return dt;

            // A null string fails TryParse and then throws NullReferenceException on Split.
            string[] stringSections = yearlessDateTime.Split(new char[]{' '});
            if (stringSections.Length < 1) throw new ArgumentException(string.Format(errorString, yearlessDateTime));

            string[] timeArguments = new string[stringSections.Length - 1];
            for (int i = 1; i < stringSections.Length; i++) timeArguments[i - 1] = stringSections[i];

            string[] dateArguments = stringSections[0].Split(new char[]{'/', '-', '\\', ',', '.'});
            if (dateArguments.Length < 2) throw new ArgumentException(string.Format(errorString, yearlessDateTime));

            if (stringSections.Length == 1)
            {
                // The text is rebuilt as first/second/1900 and parsed in the current culture, so
                // which number is read as the month follows that culture's date pattern.
                if (DateTime.TryParse(string.Format("{0}/{1}/{2}", dateArguments[0], dateArguments[1], BaseDateTime.Year), out dt)) return dt;
            }
            else
            {
                // Only the first space-separated token after the date is used as the time. In
                // "3/15 10:00 PM", the "PM" does not take part in this parse.
                if (DateTime.TryParse(string.Format("{0}/{1}/{2} {3}", dateArguments[0], dateArguments[1], BaseDateTime.Year, stringSections[1]), out dt)) return dt;
            }

            throw new ArgumentException(string.Format(errorString, yearlessDateTime));
        }

        protected static DateTime? RemoveYear(DateTime? dateTime)
        {
            if (dateTime == null) return null;

            int month        = dateTime.Value.Month;
            int day          = dateTime.Value.Day;
            int hour         = dateTime.Value.Hour;
            int minute       = dateTime.Value.Minute;
            int second       = dateTime.Value.Second;
            int millisecond  = dateTime.Value.Millisecond;

            if (month == 2 && day == 29) // Feb. 29
            {
                // February 29 cannot exist in 1900, so it becomes February 28. A Feb 29 bound or
                // value is therefore treated the same as Feb 28.
                day = 28; // Handles the case of a day that is only valid within a leap year (i.e. "Feb 29").
            }

            // Ticks below one millisecond are dropped, for example 23:59:59.9995 becomes
            // 23:59:59.999. Kind becomes Unspecified.
            return new DateTime(BaseDateTime.Year, month, day, hour, minute, second, millisecond);
        }

        public bool Includes(string yearlessDateTime)
        {
            return Includes(ParsePotentiallyYearlessDateTimeString(yearlessDateTime));
        }

        public override bool Includes(DateTime? dateTime)
        {
            // For example, 2015-07-04 10:00 is tested as 1900-07-04 10:00.
            return base.Includes(RemoveYear(dateTime));
        }

        public new static YearlyDateTimeRange Empty = new YearlyDateTimeRange((DateTime?)null, (DateTime?)null);
        /// <summary>
        /// This spans Jan 1 00:00 to Dec 31 23:59:59.999. Because RemoveYear drops sub-millisecond
        /// ticks, every instant falls inside.
        /// </summary>
        public static YearlyDateTimeRange AllYear = new YearlyDateTimeRange(new DateTime(BaseYear, 1, 1, 0, 0, 0, 0), new DateTime(BaseYear, 12, 31, 23, 59, 59, 999));
    }

    public class YearlyDateRange : YearlyDateTimeRange
    {
        public YearlyDateRange(string from, string to) : this(ParsePotentiallyYearlessDateTimeString(from), ParsePotentiallyYearlessDateTimeString(to)) {}
        /// <summary>
        /// The DateTime constructor throws ArgumentOutOfRangeException for an invalid day,
        /// including Feb 29, because 1900 is not a leap year.
        /// </summary>
        public YearlyDateRange(int fromMonth, int fromDayOfMonth, int toMonth, int toDayOfMonth) : this(new DateTime(BaseDateTime.Year, fromMonth, fromDayOfMonth), new DateTime(BaseDateTime.Year, toMonth, toDayOfMonth)) {}
        /// <summary>
        /// Time is removed first, then the base constructor removes the year.
        /// </summary>
        public YearlyDateRange(DateTime? from, DateTime? to) : base(RemoveTime(from), RemoveTime(to)) {}

        private static DateTime? RemoveTime(DateTime? dateTime)
        {
            if (dateTime == null) return null;
            return new DateTime(dateTime.Value.Year, dateTime.Value.Month, dateTime.Value.Day);
        }

        public override bool Includes(DateTime? dateTime)
        {
            // Because the time is stripped, the whole To day is included. With Mar 1–Mar 31, the
            // value 3/31 18:00 becomes 1900-03-31 00:00, which is inside.
            return base.Includes(RemoveTime(dateTime));
        }

        public new static YearlyDateRange Empty = new YearlyDateRange((DateTime?)null, (DateTime?)null);
        /// <summary>
        /// Year 1 is moved to 1900 by RemoveYear in the base constructor.
        /// </summary>
        public new static YearlyDateRange AllYear = new YearlyDateRange(new DateTime(1, 1, 1), new DateTime(1, 12, 31));
    }
}
