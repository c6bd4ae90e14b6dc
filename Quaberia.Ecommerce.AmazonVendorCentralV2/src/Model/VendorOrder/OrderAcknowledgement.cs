using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder
{
    /// <summary>
    /// The vendor's acknowledgement of a purchase order, item by item.
    /// </summary>
    public class OrderAcknowledgement : BaseAmazonVendorCentralObject
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("acknowledgementDate")]
        public DateTime? AcknowledgementDate { get; set; }

        [JsonProperty("items")]
        [XmlArrayItem("Item")]
        public List<OrderAcknowledgementItem> Items { get; set; }
    }

    public class OrderAcknowledgementItem
    {
        [JsonProperty("itemSequenceNumber")]
        public string ItemSequenceNumber { get; set; }

        [JsonProperty("amazonProductIdentifier")]
        public string AmazonProductIdentifier { get; set; }

        [JsonProperty("vendorProductIdentifier")]
        public string VendorProductIdentifier { get; set; }

        [JsonProperty("orderedQuantity")]
        public ItemQuantity OrderedQuantity { get; set; }

        [JsonProperty("netCost")]
        public Money NetCost { get; set; }

        [JsonProperty("itemAcknowledgements")]
        [XmlArrayItem("ItemAcknowledgement")]
        public List<OrderItemAcknowledgement> ItemAcknowledgements { get; set; }
    }

    public class OrderItemAcknowledgement
    {
        /// <summary>
        /// Accepted, Backordered or Rejected.
        /// </summary>
        [JsonProperty("acknowledgementCode")]
        public string AcknowledgementCode { get; set; }

        [JsonProperty("acknowledgedQuantity")]
        public ItemQuantity AcknowledgedQuantity { get; set; }

        [JsonProperty("scheduledShipDate")]
        public DateTime? ScheduledShipDate { get; set; }

        [JsonProperty("scheduledDeliveryDate")]
        public DateTime? ScheduledDeliveryDate { get; set; }

        [JsonProperty("rejectionReason")]
        public string RejectionReason { get; set; }
    }

    public class SubmitAcknowledgementRequest
    {
        [JsonProperty("acknowledgements")]
        public List<OrderAcknowledgement> Acknowledgements { get; set; }
    }
}
