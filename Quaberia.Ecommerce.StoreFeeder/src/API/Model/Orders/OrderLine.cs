using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// A line of an order. Unset nullable values are omitted.
    /// </summary>
    public class OrderLine
    {
        [JsonProperty("OrderLineID")]
        public int? ID { get; set; }
        public bool ShouldSerializeID() => ID.HasValue;

        public string SKU { get; set; }

        public string Name { get; set; }

        public int? Quantity { get; set; }
        public bool ShouldSerializeQuantity() => Quantity.HasValue;

        public decimal? UnitPrice { get; set; }
        public bool ShouldSerializeUnitPrice() => UnitPrice.HasValue;
    }
}
