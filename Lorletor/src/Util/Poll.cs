using System;
using System.Threading;

namespace Lorletor.Util
{
    /// <summary>
    /// Utility class for methods dealing with polling.
    /// </summary>
    public static class Poll
    {
        /// <summary>
        /// Indicates the default timeout for classes which utilize polling methods. Default is 15 minutes.
        /// </summary>
        public static TimeSpan DefaultTimeout { get; set; }

        /// <summary>
        /// Indicates the default polling interval, in milliseconds, for classes which utilize polling methods. Default is 10.
        /// </summary>
        public static int DefaultPollingInterval { get; set; }

        /// <summary>
        /// These defaults are global: assigning either property changes the behaviour of every
        /// caller that relies on the default overloads.
        /// </summary>
        static Poll()
        {
            DefaultTimeout         = TimeSpan.FromMinutes(15);
            DefaultPollingInterval = 10;
        }

        /// <summary>
        /// Blocks executuion indefinitely until a certain condition is achieved. Use only when you are sure that the condition will be satisfied.
        /// Use UntilTrue if you aren't sure the condition will ever be satisfied.
        /// </summary>
        public static void IndefinitelyUntilTrue(Func<bool> condition)
        {
            IndefinitelyUntilTrue(condition, 10);
        }
        /// <summary>
        /// Blocks executuion indefinitely until a certain condition is achieved. Use only when you are sure that the condition will be satisfied.
        /// Use UntilTrue if you aren't sure the condition will ever be satisfied.
        /// </summary>
        public static void IndefinitelyUntilTrue(Func<bool> condition, int pollingInterval)
        {
            while (!condition()) Thread.Sleep(pollingInterval);
        }

        /// <summary>
        /// Blocks executuion until a certain condition is achieved or the default timeout is reached, throwing a TimeoutException.
        /// </summary>
        public static void UntilTrue(Func<bool> condition)
        {
            UntilTrue(condition, DefaultTimeout);
        }
        /// <summary>
        /// Blocks executuion until a certain condition is achieved or the timeout limit is reached, throwing a TimeoutException.
        /// </summary>
        /// <param name="timeout">Timeout limit</param>
        public static void UntilTrue(Func<bool> condition, TimeSpan timeout)
        {
            UntilTrue(condition, timeout, DefaultPollingInterval);
        }
        /// <summary>
        /// Blocks executuion until a certain condition is achieved or the timeout limit is reached, throwing a TimeoutException.
        /// </summary>
        /// <param name="pollingInterval">Sleeping time in between checking of the condition, in milliseconds.</param>
        public static void UntilTrue(Func<bool> condition, TimeSpan timeout, int pollingInterval)
        {
            // The condition is checked once before any sleep, so a condition that is already true
            // returns at once, even with a zero timeout.
            DateTime  startTime   = DateTime.Now;
            bool      conditionMet = condition();

            // The deadline uses the local clock. The condition is checked again after the last
            // sleep, so the wait can run past the timeout by up to one interval plus the
            // condition's own run time. For example, with a 100 ms timeout and a 30 ms interval,
            // checks fall at about 0, 30, 60, 90 and 120 ms.
            while (DateTime.Now < startTime + timeout && !conditionMet)
            {
                Thread.Sleep(pollingInterval);
                conditionMet = condition();
            }

            // Only the final result counts. An exception thrown by the condition itself propagates
            // instead of a TimeoutException.
            if (!conditionMet) throw new TimeoutException();
        }
    }
}
