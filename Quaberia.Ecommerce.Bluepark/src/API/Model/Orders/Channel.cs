/*
 * Adds a channel's own order ID and order number to the base model; an unset OrderID is not
 * serialized.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class Channel : BaseBlueparkModel
    {
        [JsonProperty("order_id")]
        public long? OrderID { get; set; }
        public bool ShouldSerializeOrderID() => OrderID.HasValue;

        [JsonProperty("order_number")]
        public string OrderNumber { get; set; }
    }
}
