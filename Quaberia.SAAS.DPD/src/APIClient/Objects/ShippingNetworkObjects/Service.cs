/*
 * Holds a service code and description inside a shipping network record.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShippingNetworkObjects
{
    public class Service
    {
        [JsonProperty("serviceCode")]
        public string Code { get; set; }
        [JsonProperty("serviceDescription")]
        public string Description { get; set; }
    }
}
