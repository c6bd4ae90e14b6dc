using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// An order status, sent as "OrderStatusID" and "OrderStatusName".
    /// </summary>
    public class OrderStatus
    {
        [JsonProperty("OrderStatusID")]
        public int? ID { get; set; }

        [JsonProperty("OrderStatusName")]
        public string Name { get; set; }
    }
}
