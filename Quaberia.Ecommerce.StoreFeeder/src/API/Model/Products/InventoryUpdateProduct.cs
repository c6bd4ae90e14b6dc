/*
 * Product reference in an inventory update: an ID type, sent as IDType, plus the identifying
 * value.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Products
{
    public class InventoryUpdateProduct
    {
        [JsonProperty("IDType")]
        public InventoryUpdateProductIDType Type { get; set; }

        public string Value { get; set; }
    }
}
