/*
 * Reads the shop JSON object and returns it as Value, null when shop is absent.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    public class ShopResponse : BaseObjectResponse<Shop>
    {
        [JsonProperty("shop")]
        public Shop Shop { get; set; }

        public override Shop Value => Shop;
    }

}
