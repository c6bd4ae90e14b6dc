/*
 * Wraps the delivery address in a shipping network record.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShippingNetworkObjects
{
    public class DeliveryDetails
    {
        [JsonProperty("address")]
        public Address Address { get; set; } = new Address();
    }
}
