using System;
using Lorletor.Util;

namespace Lorletor.Extensions
{
	public static class TimeSpanExtensions
	{
		/// <summary>
		/// Determines whether the specified <paramref name="instance">time span</paramref> can be used to represent the time of a single day. That is, if the
		/// passed time span is negative or longer than the amount of time in a day, then this method will return <c>false</c>; 
		/// otherwise, it will return <c>true</c>.
		/// </summary>
		/// <param name="instance">The time span for which to determine whether it represents the time of a day.</param>
		/// <returns><c>true</c>, if the time span is non-negative and no longer than the amount of time in a day; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsUseableAsATimeOfDay(this TimeSpan instance)
		{
			// The upper limit is the time of day given by SetTimeToTheEndOfTheDay, so the accepted
			// range is from zero up to that value.
			return instance.Ticks >= 0 && instance.Ticks <= DateTime.MinValue.SetTimeToTheEndOfTheDay().TimeOfDay.Ticks;
		}

		public static TimeSpan AddDays(this TimeSpan original, int days)
		{
			return original.Add(new TimeSpan(days, 0, 0, 0));
		}

		public static TimeSpan AddHours(this TimeSpan original, int hours)
		{
			return original.Add(new TimeSpan(0, hours, 0, 0));
		}

		public static TimeSpan AddMinutes(this TimeSpan original, int minutes)
		{
			return original.Add(new TimeSpan(0, 0, minutes, 0));
		}

		public static TimeSpan AddSeconds(this TimeSpan original, int seconds)
		{
			return original.Add(new TimeSpan(0, 0, 0, seconds));
		}

		public static TimeSpan AddMilliseconds(this TimeSpan original, int milliseconds)
		{
			return original.Add(new TimeSpan(0, 0, 0, 0, milliseconds));
		}

		/// <summary>
		/// Returns a <see cref="TimeSpan"/> representing the difference between two times of the day. This method will always
		/// calculate the closest time in the future to <paramref name="timeOfDay"/>, even across day boundaries. To determine the reverse,
		/// use the <see cref="TimeSpan.Negate"/> method on the result.
		/// </summary>
		/// <param name="thisTimeOfDay"> The time to calculate the time until.</param>
		/// <param name="timeOfDay">The time of day, in <b>local time</b>, to calculate the difference to.</param>
		/// <returns>A <see cref="TimeSpan"/> that represents the difference in time between <paramref name="thisTimeOfDay"/>
		/// and <paramref name="timeOfDay"/>.</returns>
		public static TimeSpan GetAmountOfTimeUntil(this TimeSpan thisTimeOfDay, TimeSpan timeOfDay)
		{
			string errorMessage = "This method can only work with time spans which represent a time of day. That is, both " +
						"time spans must be non-negative and no longer than the amount of time in a single day.";

			Check.Require(thisTimeOfDay.IsUseableAsATimeOfDay(), errorMessage);
			Check.Require(timeOfDay.IsUseableAsATimeOfDay(), errorMessage);

			// When the target is earlier than the start, it is moved to the next day so the result
			// is never negative. E.g. 22:00 to 02:00: 26:00 minus 22:00 gives 4 hours.
			TimeSpan adjustedTimeOfDay = thisTimeOfDay <= timeOfDay ? timeOfDay : timeOfDay.AddDays(1);

			// Equal times give zero, not a full day.
			return adjustedTimeOfDay - thisTimeOfDay;
		}
	}
}
