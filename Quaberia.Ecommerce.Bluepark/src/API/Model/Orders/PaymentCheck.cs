/*
 * Payment check details mapped to JSON: a failure count, and the address and postcode verification
 * results.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class PaymentCheck
    {
        [JsonProperty("failures")]
        public int? FailureCount { get; set; }
        /// <summary>
        /// Json.NET calls this by name and drops "failures" from the output when the count is
        /// unset.
        /// </summary>
        public bool ShouldSerializeFailureCount() => FailureCount != null;

        [JsonProperty("avs_address")]
        public string AVSAddress { get; set; }

        [JsonProperty("avs_postcode")]
        public string AVSPostcode { get; set; }
    }
}
