/*
 * Shipping method that adds a reference and a tracking URL to the shared base model fields.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class ShippingMethod : BaseBlueparkModel
    {
        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("tracking_url")]
        public string TrackingURL { get; set; }
    }
}
