/*
 * A date range whose string constructor throws through DateTime.Parse on text it cannot parse,
 * instead of leaving a null end.
 */
using System;

namespace Lorletor.Time
{
    public class ClosedDateRange : DateRange
    {
        public ClosedDateRange(DateTime from, DateTime to) : base(from, to)
        {
        }

        public ClosedDateRange(String from, String to) : this(DateTime.Parse(from), DateTime.Parse(to))
        {
        }
    }
}
