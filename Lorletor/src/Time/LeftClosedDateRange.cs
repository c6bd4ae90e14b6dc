/*
 * A date range with a required start and an optional end, taken as DateTime values or parsed
 * strings and passed straight to the DateRange base.
 */
using System;

namespace Lorletor.Time
{
    public class LeftClosedDateRange : DateRange
    {
        public LeftClosedDateRange(DateTime from, DateTime? to)
            : base(from, to)
        {
        }

        public LeftClosedDateRange(string from, string to)
            : this(DateTime.Parse(from), DateTimeUtil.ParseNullable(to))
        {
        }
    }
}
