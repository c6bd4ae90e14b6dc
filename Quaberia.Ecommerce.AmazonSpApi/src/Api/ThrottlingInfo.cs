using System;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// Per-operation throttling state; a wait is only imposed after a call has been throttled,
    /// otherwise calls go straight through.
    /// </summary>
    public class ThrottlingInfo
    {
        /// <summary>
        /// The rate per second
        /// </summary>
        public double Rate { get; private set; }

        /// <summary>
        /// The burst rate per second
        /// </summary>
        public int Burst { get; private set; }

        /// <summary>
        /// The time the last call was made
        /// </summary>
        public DateTime LastCall { get; private set; }

        /// <summary>
        /// State whether or not the last call was throttled
        /// </summary>
        public bool LastCallThrottled { get; private set; }

        /// <summary>
        /// Create a new ThrottlingInfo
        /// </summary>
        /// <param name="rate">The rate per second</param>
        /// <param name="burst">The burst rate per second</param>
        public ThrottlingInfo(double rate, int burst)
        {
            Rate = rate;
            Burst = burst;
            // Uses local time; CallMade timestamps and GetWaitMilliseconds compare against
            // DateTime.Now, so callers should pass local times too.
            LastCall = DateTime.Now;
            LastCallThrottled = false;
        }

        /// <summary>
        /// Get the number of milliseconds to wait before making a call so as not to be throttled
        /// </summary>
        /// <remarks>
        /// Assumes the next request will be made right after we get a response from the previous
        /// </remarks>
        /// <returns>Number of milliseconds to wait</returns>
        public int GetWaitMilliseconds()
        {
            if (LastCallThrottled)
            {
                // Despite the name this is seconds: a rate of 0.5 gives 2 seconds, which is then
                // converted to milliseconds below.
                double rateIntervalMilliseconds = 1 / Rate; // The ideal interval between calls
                DateTime projectedCall = LastCall.AddSeconds(rateIntervalMilliseconds);
                DateTime now = DateTime.Now;
                if (projectedCall > now)
                {
                    // Rounded up so the wait never falls short of the projected call time.
                    return (int)Math.Ceiling((projectedCall - now).TotalSeconds * 1000);
                }
            }

            return 0;
        }

        /// <summary>
        /// Note that a call was made at the specified time
        /// </summary>
        /// <param name="timestamp">The time the call was made</param>
        /// <param name="rate">The new rate per second</param>
        public void CallMade(DateTime timestamp, double? rate = null)
        {
            // Only a positive header rate replaces the current one, so a missing or zero value
            // keeps any halving from throttling.
            if (rate != null && rate > 0)
            {
                Rate = (double)rate;
            }

            LastCall = timestamp;
            // A successful call clears the throttled flag, so the next call is not delayed.
            LastCallThrottled = false;
        }

        /// <summary>
        /// Note that the last call was throttled. This will cause the rate per second to be slowed down for the next call.
        /// </summary>
        public void CallThrottled()
        {
            // The first throttle only starts waiting at the current rate; each further throttle in
            // a row halves it, e.g. 1 to 0.5 to 0.25 per second.
            if (LastCallThrottled)
            {
                // Slow things down.
                Rate /= 2;
            }
            LastCallThrottled = true;
        }
    }
}
