/*
 * Maps a purchase order onto the shared purchase document base. It adds order and requested
 * receipt dates, purchaser, received status, and payment term and shipment method links, both as
 * ids and as optional expanded objects. Its lines arrive under purchaseOrderLines and reach the
 * base class through the Lines override.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PurchaseOrder : BasePurchaseDocument<PurchaseOrderLine> {
        [JsonProperty(PropertyName = "orderDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? OrderDate { get; set; }
        [JsonProperty(PropertyName = "paymentTermsId")]
        public Guid? PaymentTermsId { get; set; }
        [JsonProperty(PropertyName = "shipmentMethodId")]
        public Guid? ShipmentMethodId { get; set; }
        [JsonProperty(PropertyName = "purchaser")]
        public string Purchaser { get; set; }
        [JsonProperty(PropertyName = "requestedReceiptDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? RequestedReceiptDate { get; set; }
        [JsonProperty(PropertyName = "fullyReceived")]
        public bool? FullyReceived { get; set; }
        [JsonProperty(PropertyName = "paymentTerm")]
        public PaymentTerm PaymentTerm { get; set; }
        [JsonProperty(PropertyName = "shipmentMethod")]
        public ShipmentMethod ShipmentMethod { get; set; }
        [JsonProperty(PropertyName = "purchaseOrderLines")]
        public PurchaseOrderLine[] PurchaseOrderLines { get; set; }
        /// <summary>
        /// Lines is a second name for PurchaseOrderLines, returning the same array reference. The
        /// ignore attributes keep the array from being emitted twice when the order is serialized.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public override PurchaseOrderLine[] Lines { get => PurchaseOrderLines; set => PurchaseOrderLines = value; }
    }
}
