using System;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// Identifies the request and burst rates for an operation. This is used for client side throttling to attempt to avoid
    /// throttling errors returned by the API.
    ///
    /// This should be set once per method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RateLimitAttribute : Attribute
    {
        /// <summary>
        /// The request rate. This is a decimal representing the average number of requests per second. For example, a value 
        /// of "1" represents an average of one request per second, "0.5" represents an average of one request every two seconds,
        /// and "2" represents an average of two requests every second.
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// The burst rate. This number represents the maximum number of requests that can be made in one burst, which is a short
        /// period of time during which the number of requests exceeds the request rate but does not violate the quota.
        /// </summary>
        public int Burst { get; set; }

        /// <summary>
        /// Create the request and burst rates for an operation
        /// </summary>
        /// <param name="rate">The request rate. This is a decimal representing the average number of requests per second.</param>
        /// <param name="burst">The burst rate</param>
        public RateLimitAttribute(double rate, int burst)
        {
            // Rate is average requests per second and Burst the burst size, e.g. (1, 10) on
            // CreateRestrictedDataToken.
            Rate = rate;
            Burst = burst;
        }
    }
}
