using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Contains information about success or failure
    /// </summary>
    internal class OrderCreateResponse
    {
        /// <summary>
        /// Gets or Sets OrderId
        /// </summary>
        [JsonProperty("orderId")]
        public int? OrderId { get; set; }

        /// <summary>
        /// Gets or Sets OrderNumber
        /// </summary>
        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or Sets OrderKey
        /// </summary>
        [JsonProperty("orderKey")]
        public string OrderKey { get; set; }

        /// <summary>
        /// Gets or Sets Success
        /// </summary>
        [JsonProperty("success")]
        public bool? Success { get; set; }

        /// <summary>
        /// Gets or Sets ErrorMessage
        /// </summary>
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }
}
