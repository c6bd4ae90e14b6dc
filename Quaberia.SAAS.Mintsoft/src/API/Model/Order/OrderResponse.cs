/*
 * Response for one order: the OrderId key fills OrderID, which ID returns, and OrderItems lists
 * the per-line responses. Both order IDs are non-nullable, so absent values read as 0.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Mintsoft.API.Model.Order
{
    public class OrderResponse : BaseMintsoftResponseObject
    {
        public override long? ID => OrderID;

        [JsonProperty("OrderId")]
        public long OrderID { get; set; }

        [JsonProperty("DropshipOrderId")]
        public long DropshipOrderID { get; set; }
        public string OrderNumber { get; set; }

        [JsonProperty("OrderStatusId")]
        public long? OrderStatusID { get; set; }
        public string OrderStatus { get; set; }

        [XmlArrayItem("OrderItem")]
        public List<OrderItemResponse> OrderItems { get; set; } = new List<OrderItemResponse>();
    }
}
