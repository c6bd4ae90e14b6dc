using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.HubSpot.Objects
{
    /// <summary>
    /// Paces requests against the service limits, keeping separate timing for search requests and
    /// for all other requests.
    /// </summary>
    public class ThrottlingManager
    {
        private int _intervalMilliseconds;
        private DateTime _nextIntervalReset;
        private int _maxRequests;
        private int _remainingRequests;
        private DateTime _nextSearchRequestPossible;
        private const int SearchRequestRateMilliseconds = 250;

        public ThrottlingManager()
        {
            _intervalMilliseconds = 10000;
            _maxRequests = 100;
            // Starts at one remaining request so the first call goes out without waiting; real
            // counts come from response headers.
            _remainingRequests = 1;

            _nextIntervalReset = DateTime.Now.AddMilliseconds(_intervalMilliseconds);
            _nextSearchRequestPossible = DateTime.Now;
        }

        private Boolean IsSearchRequest(RestRequest request)
        {
            // Search requests are told apart only by their resource path, so a request built with
            // a different path shape is paced as an ordinary request.
            return Regex.IsMatch(request.Resource, @"crm\/v3\/objects\/[a-zA-Z0-9\-_]+\/search");
        }

        /// <summary>
        /// Call before each request. It blocks the calling thread, and only waits when a wait is
        /// due.
        /// </summary>
        public void WaitIfRequired(RestRequest request)
        {
            if (IsSearchRequest(request))
            {
                // Must wait a minimum of 250ms between /search requests. This is not reflected in any HTTP headers,
                // so an error will occur if the 250ms is not respected
                var waitTime = _nextSearchRequestPossible - DateTime.Now;
                if (waitTime > TimeSpan.Zero)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Debug($"Waiting {waitTime.TotalSeconds} seconds to prevent the next search request being throttled by the HubSpot API", LogLevelEnum.Task);
                    }
                    Thread.Sleep(waitTime);
                }
            }
            else
            {
                var waitTime = _nextIntervalReset - DateTime.Now;
                // Waits only once the remaining count reached zero; a reset time already past
                // means no wait, even at zero.
                if (_remainingRequests == 0 && waitTime > TimeSpan.Zero)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Debug($"Waiting {waitTime.TotalSeconds} seconds to prevent the next request being throttled by the HubSpot API", LogLevelEnum.Task);
                    }
                    Thread.Sleep(waitTime);
                }
            }
        }

        
        public ThrottlingStatusEnum ProcessResponse(RestResponse response)
        {
            var now = DateTime.Now;
            var status = ThrottlingStatusEnum.Ok;

            // Extract throttling-related headers
            //https://developers.hubspot.com/docs/api/working-with-api-usage-limits
            _intervalMilliseconds = ParseHeaderValue(response.Headers, "X-HubSpot-RateLimit-Interval-Milliseconds", _intervalMilliseconds);
            _maxRequests = ParseHeaderValue(response.Headers, "X-HubSpot-RateLimit-Max", _maxRequests);

            var isSearchRequest = IsSearchRequest(response.Request);

            // Check for throttling due to rate-limiting or system errors
            if (response.StatusCode is (System.Net.HttpStatusCode)429 or (System.Net.HttpStatusCode)502 or (System.Net.HttpStatusCode)504)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Debug("A request to the HubSpot API was throttled", LogLevelEnum.Task);
                }
                status = ThrottlingStatusEnum.Retry;

                if (isSearchRequest)
                {
                    /*https://developers.hubspot.com/beta-docs/crm/search:
                        If a 429 "Rate Limit" response is encountered, it is recommended to wait at least 5-10 seconds before retrying the search, increasing the delay with each failure.
                        Unlike other APIs, the search endpoints do not provide information about when they will work again in the X-HubSpot-RateLimit-Interval-Milliseconds or Retry-After headers.
                        In addition, a different rate limit is encountered at this endpoint (throttled at ~4/second, even at higher tiers).
                    */
                    _nextSearchRequestPossible = now.AddSeconds(10);
                }
                else
                {
                    // Forcing zero makes the next ordinary request wait a full interval from now.
                    _remainingRequests = 0;
                    _nextIntervalReset = now.AddMilliseconds(_intervalMilliseconds);
                }
            }
            else
            {
                if (isSearchRequest)
                {
                    // Each successful search pushes the next one at least 250 ms later, which
                    // keeps searches at about four a second.
                    _nextSearchRequestPossible = now.AddMilliseconds(SearchRequestRateMilliseconds);
                }
                else
                {
                    // -1 stands for a missing header, since a real remaining count is never
                    // negative.
                    var remaining = ParseHeaderValue(response.Headers, "X-HubSpot-RateLimit-Remaining", -1);
                    if (remaining >= 0) //header exists, so update value
                    {
                        // A remaining count at or above the maximum means a fresh window has
                        // begun, so the reset time is moved a full interval ahead.
                        if (remaining >= _maxRequests)
                        {
                            _nextIntervalReset = now.AddMilliseconds(_intervalMilliseconds);
                        }
                        _remainingRequests = remaining;
                    }
                }
            }
            
            return status;
        }

        /// <summary>
        /// Header names are compared without case; the first matching header wins.
        /// </summary>
        private int ParseHeaderValue(IReadOnlyCollection<HeaderParameter> headers, String headerName, int defaultValue)
        {
            var header = headers?.FirstOrDefault(h => h.Name.Equals(headerName, StringComparison.OrdinalIgnoreCase));
            if (header != null && int.TryParse(header.Value.ToString(), out var value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
