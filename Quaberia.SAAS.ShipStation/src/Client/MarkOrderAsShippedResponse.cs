using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Client
{
    /// <summary>
    /// Contains information about success or failure
    /// </summary>
    internal class MarkOrderAsShippedResponse
    {
        /// <summary>
        /// Only orderId and orderNumber are read. Json.NET ignores any other fields in the reply.
        /// </summary>
        [JsonProperty("orderId")]
        public int? OrderId { get; set; }

        /// <summary>
        /// Gets or Sets OrderNumber
        /// </summary>
        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }
    }
}
