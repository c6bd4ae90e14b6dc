using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// A shipment. Order and Store are filled in by the export task.
    /// </summary>
    [Serializable]
    public class Shipment : Record
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty("shipmentId")]
        public override int? Id { get; set; }

        [JsonProperty("orderId")]
        public int? OrderId { get; set; }

        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("createDate")]
        public DateTime? CreateDate { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }

        [JsonProperty("shipmentItems")]
        public List<OrderItem> ShipmentItems { get; set; }

        [JsonProperty("advancedOptions")]
        public AdvancedOptions AdvancedOptions { get; set; }

        public Order Order { get; set; }

        public Store Store { get; set; }
    }

    /// <summary>
    /// A fulfillment (an order shipped outside ShipStation). Order is filled in by the export task.
    /// </summary>
    [Serializable]
    public class Fulfillment : Record
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty("fulfillmentId")]
        public override int? Id { get; set; }

        [JsonProperty("orderId")]
        public int? OrderId { get; set; }

        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("createDate")]
        public DateTime? CreateDate { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }

        public Order Order { get; set; }
    }

    /// <summary>
    /// The request that marks an order as shipped.
    /// </summary>
    [Serializable]
    public class ShipOrder : Record
    {
        [JsonProperty("orderId")]
        public int? OrderId { get; set; }

        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("carrierCode")]
        public string CarrierCode { get; set; }

        [JsonProperty("shipDate")]
        public DateTime? ShipDate { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }
    }

    /// <summary>
    /// A carrier of the account. Services are filled in by the export task.
    /// </summary>
    [Serializable]
    public class Carrier : Record
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        public List<Service> Services { get; set; }
    }

    /// <summary>
    /// A shipping service of a carrier.
    /// </summary>
    [Serializable]
    public class Service
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
