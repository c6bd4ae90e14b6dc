using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// An order. Store, Tags, Fulfillments and Shipments are filled in by the export tasks.
    /// </summary>
    [Serializable]
    public class Order : Record
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty("orderId")]
        public override int? Id { get; set; }

        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("orderKey")]
        public string OrderKey { get; set; }

        [JsonProperty("orderDate")]
        public DateTime? OrderDate { get; set; }

        [JsonProperty("createDate")]
        public DateTime? CreateDate { get; set; }

        [JsonProperty("modifyDate")]
        public DateTime? ModifyDate { get; set; }

        [JsonProperty("orderStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderStatusEnum? OrderStatus { get; set; }

        [JsonProperty("billTo")]
        public Address BillTo { get; set; }

        [JsonProperty("shipTo")]
        public Address ShipTo { get; set; }

        [JsonProperty("items")]
        public List<OrderItem> Items { get; set; }

        [JsonProperty("tagIds")]
        public List<int> TagIds { get; set; }

        [JsonProperty("advancedOptions")]
        public AdvancedOptions AdvancedOptions { get; set; }

        public Store Store { get; set; }

        public List<Tag> Tags { get; set; }

        public List<Fulfillment> Fulfillments { get; set; }

        public List<Shipment> Shipments { get; set; }
    }

    /// <summary>
    /// A line of an order or a shipment.
    /// </summary>
    [Serializable]
    public class OrderItem
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// The advanced options of an order or shipment; only the store is read.
    /// </summary>
    [Serializable]
    public class AdvancedOptions
    {
        [JsonProperty("storeId")]
        public int? StoreId { get; set; }
    }
}
