/*
 * Wraps the collection address in a shipping network record.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShippingNetworkObjects
{
    public class CollectionDetails
    {
        [JsonProperty("address")]
        public Address Address { get; set; } = new Address();
    }
}
