/*
 * Carries the estimated delivery date and its type from the create-shipment response as unparsed
 * strings.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse
{
    public class EstimatedDeliveryDateDetails
    {
        [JsonProperty("estimatedDeliveryDate")]
        public string EstimatedDeliveryDate { get; set; }
        [JsonProperty("estimatedDeliveryType")]
        public string EstimatedDeliveryType { get; set; }
    }
}
