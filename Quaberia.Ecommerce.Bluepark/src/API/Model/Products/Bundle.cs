/*
 * Bundle link that names the parent product both by ID and by SKU.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Bundle
    {
        [JsonProperty("parent_id")]
        public string ParentID { get; set; }

        [JsonProperty("parent_sku")]
        public string ParentSKU { get; set; }
    }
}
