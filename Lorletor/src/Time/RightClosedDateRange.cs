/*
 * A date range with an optional start and a required end, which can also be built from strings.
 */
using System;

namespace Lorletor.Time
{
	public class RightClosedDateRange : DateRange
	{
		public RightClosedDateRange(DateTime? from, DateTime to) : base(@from, to) { }
		public RightClosedDateRange(string from, string to) : this(DateTimeUtil.ParseNullable(from), DateTime.Parse(to)) { }
	}
}
