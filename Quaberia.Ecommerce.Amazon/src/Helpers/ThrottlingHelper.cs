using MarketplaceWebService;
using MWSClientCsRuntime;
using System;
using System.Threading;
using Quaberia.Core.Interfaces;

namespace Quaberia.Ecommerce.Amazon.Helpers
{
    /// <summary>
    /// Helper that allows for the rate limiting of Amazon requests.
    /// </summary>
    public class ThrottlingHelper
    {
        /// <summary>
        /// Current gap between requests in milliseconds. It grows by _apiDelayIncrement on each
        /// throttle and shrinks by the same step after a run of successful requests.
        /// </summary>
        private int _apiDelay;
        private int _apiDelayIncrement;
        private int _requestCount;
        private DateTime? _lastRequestSent;

        public ThrottlingHelper()
        {
            _apiDelay = 0;
            _apiDelayIncrement = Consts.API_DELAY_INCREMENT;
        }

        public ThrottlingHelper(int initialApiDelay)
        {
            _apiDelay = initialApiDelay;
            _apiDelayIncrement = Consts.API_DELAY_INCREMENT;
        }

        public ThrottlingHelper(int initialApiDelay, int increment)
        {
            _apiDelay = initialApiDelay;
            _apiDelayIncrement = increment;
        }
        
        /// <summary>
        /// Waits out the current delay, sends the request, and retries without limit while the
        /// error looks like throttling. A service that stays throttled therefore keeps retrying
        /// with ever longer delays and deepens the recursion on each attempt.
        /// </summary>
        public TResponse SendRequest<TRequest, TResponse>(Func<TRequest, TResponse> sendRequest, TRequest request, ILog log)
        {
            if (this._lastRequestSent != null)
            {
                // If the last request sent happened before the required delay for the next request then sleep
                // the required time before sending the next request
                if (this._lastRequestSent.Value.AddMilliseconds(this._apiDelay) > DateTime.Now)
                {
                    // Computes the time left, for example a 3000 ms delay with 1200 ms already
                    // elapsed gives a sleep of 1800 ms.
                    Thread.Sleep((int)this._lastRequestSent.Value.AddMilliseconds(this._apiDelay).Subtract(DateTime.Now).TotalMilliseconds);
                }
            }

            TResponse response;

            // Send the Amazon request and capture the response
            try
            {
                // Set the last request sent time and return the response
                response = sendRequest(request);
                // The timestamp is taken after the response arrives, so the next delay is measured
                // from the end of this call.
                this._lastRequestSent = DateTime.Now;

                // If the request went through and we've sent five or more requests back to back then
                // it can be assumed that we can lower the delay
                if (this._requestCount > 5 && this._apiDelay > this._apiDelayIncrement)
                {
                    // The delay only drops after more than five straight successes since the last
                    // throttle, and never goes below one increment. For example, with a 1000 ms
                    // increment a delay of 1000 ms stays at 1000 ms.
                    this._apiDelay -= this._apiDelayIncrement;
                }

                this._requestCount += 1;
            }
            catch (Exception ex)
            {
                // Assume we're throttled if we get an error so set last request send
                this._lastRequestSent = DateTime.Now;

                // Figure out if we're throttled
                if (ex is MwsException && ((MwsException)ex).ErrorCode == "RequestThrottled"
                    || ex is MarketplaceWebServiceException && ((MarketplaceWebServiceException)ex).ErrorCode == "RequestThrottled"
                    || (ex.InnerException != null && ex.InnerException is MwsException && ((MwsException)ex.InnerException).ErrorCode == "RequestThrottled")
                    || (ex.InnerException != null && ex.InnerException is MarketplaceWebServiceException && ((MarketplaceWebServiceException)ex.InnerException).ErrorCode == "RequestThrottled")
                    || ex.Message.ToLower().Contains("throttled"))
                {
                    // Increase the delay and resend the request
                    this._apiDelay += _apiDelayIncrement;
                    log.Debug(string.Format("Increasing API delay to {0} second(s)", this.ToSeconds(_apiDelay)));
                    // Resetting the count makes the delay hold for several requests before it can
                    // fall again.
                    this._requestCount = 0;

                    response = this.SendRequest(sendRequest, request, log);
                }
                else
                {
                    // Errors that are not throttling are rethrown with their original stack trace
                    // and are never retried.
                    throw;
                }
            }

            return response;
        }

        /// <summary>
        /// Converts _apiDelay to seconds rounded to one decimal, for example 2500 ms becomes 2.5.
        /// It always reads _apiDelay, whatever value is passed in.
        /// </summary>
        private double ToSeconds(int milliseconds)
        {
            return Math.Round((this._apiDelay / 1000.0), 1);
        }
    }
}
