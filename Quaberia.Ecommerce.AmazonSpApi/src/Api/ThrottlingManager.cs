using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

using Quaberia.Core;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// Holds one ThrottlingInfo per "ClassName.MethodName" key; the dictionary is not synchronised
    /// across threads.
    /// </summary>
    public class ThrottlingManager
    {
        private Dictionary<string, ThrottlingInfo> _throllingInfo;

        public ThrottlingManager()
        {
            _throllingInfo = new Dictionary<string, ThrottlingInfo>();
        }

        /// <summary>
        /// Wait for a number of milliseconds required to respect rate limiting
        /// </summary>
        /// <param name="call">The call being made or about to be made</param>
        public void WaitIfRequired(CallInfo call)
        {
            var throttling = GetThrottlingInfoForCall(call);

            // Blocks the calling thread; zero is returned unless the previous call on this
            // operation was throttled.
            int milliseconds = throttling.GetWaitMilliseconds();
            if (milliseconds > 0)
            {
                if (RunTime.CanLog)
                {
                    // Only logs when a workflow logger is available, so waits may happen silently.
                    RunTime.ActiveWorkflow.Log.Debug($"Waiting {milliseconds} milliseconds to prevent the {call} call being throttled", LogLevelEnum.Task);
                }

                Thread.Sleep(milliseconds);
            }
        }

        /// <summary>
        /// Note that a call was made to an endpoint
        /// </summary>
        /// <param name="call">The call information</param>
        /// <param name="timestamp">The time the call was made</param>
        /// <param name="rateLimitHeaderValue">The x-amzn-RateLimit-Limit header returned from Amazon (if available)</param>
        public void CallMade(CallInfo call, DateTime timestamp, string rateLimitHeaderValue)
        {
            var throttling = GetThrottlingInfoForCall(call);
            // The header is parsed with the invariant culture; an absent or unparsable header leaves
            // the rate unchanged.
            if (double.TryParse(rateLimitHeaderValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double rate))
            {
                throttling.CallMade(timestamp, rate);
            }
            else
            {
                throttling.CallMade(timestamp);
            }
        }

        /// <summary>
        /// Note that the call was throttled
        /// </summary>
        /// <param name="call">The API call</param>
        public void CallThrottled(CallInfo call)
        {
            var throttling = GetThrottlingInfoForCall(call);
            throttling.CallThrottled();
        }

        /// <summary>
        /// Get the current call rate
        /// </summary>
        /// <param name="call">The call to get the rate for</param>
        /// <returns>The call rate</returns>
        public double GetCallRate(CallInfo call)
        {
            var throttling = GetThrottlingInfoForCall(call);
            return throttling.Rate;
        }

        /// <summary>
        /// Get the current throttling info for a call
        /// </summary>
        /// <param name="callInfo">The call</param>
        /// <returns>The current throttling information for the call</returns>
        private ThrottlingInfo GetThrottlingInfoForCall(CallInfo callInfo)
        {
            var call = callInfo.Call;
            if (_throllingInfo.ContainsKey(call))
            {
                return _throllingInfo[call];
            }
            else
            {
                // The key must contain a dot; the method is looked up on callInfo.Type by
                // callInfo.Method, not by parsing the key.
                if (call.Contains("."))
                {
                    var rateLimitAttribute = callInfo.Type
                        .GetMethod(callInfo.Method)
                        .GetCustomAttributes(typeof(RateLimitAttribute), true)
                        .FirstOrDefault() as RateLimitAttribute;
                    if (rateLimitAttribute != null)
                    {
                        _throllingInfo[call] = new ThrottlingInfo(rateLimitAttribute.Rate, rateLimitAttribute.Burst);
                    }
                    else
                    {
                        // Operations without a RateLimit attribute default to one request per
                        // second with a burst of one.
                        _throllingInfo[call] = new ThrottlingInfo(1, 1);
                    }

                    return _throllingInfo[call];
                }
                else
                {
                    // Thrown before anything is cached, so a malformed key fails on every call.
                    throw new Exception($"Unable to get throttling info for call '{call}'. The identifier should be of the form ClassName.MethodName");
                }
            }
        }
    }
}
