/*
 * Holds a product code and description inside a shipping network record.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShippingNetworkObjects
{
    public class Product
    {
        [JsonProperty("productCode")]
        public string Code { get; set; }
        [JsonProperty("productDescription")]
        public string Description { get; set; }
    }
}
