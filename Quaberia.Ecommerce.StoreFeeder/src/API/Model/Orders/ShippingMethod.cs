using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// A shipping method, sent as "ShippingMethodID" and "ShippingMethodName".
    /// </summary>
    public class ShippingMethod
    {
        [JsonProperty("ShippingMethodID")]
        public int? ID { get; set; }

        [JsonProperty("ShippingMethodName")]
        public string Name { get; set; }
    }
}
