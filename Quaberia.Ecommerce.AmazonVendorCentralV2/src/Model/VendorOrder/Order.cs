using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder
{
    /// <summary>
    /// A retail procurement purchase order of the v1 orders API.
    /// </summary>
    public class Order
    {
        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// New, Acknowledged or Closed.
        /// </summary>
        [JsonProperty("purchaseOrderState")]
        public string PurchaseOrderState { get; set; }

        [JsonProperty("orderDetails")]
        public OrderDetails OrderDetails { get; set; }
    }

    /// <summary>
    /// The details of a purchase order, present when the orders are listed with includeDetails.
    /// </summary>
    public class OrderDetails
    {
        [JsonProperty("purchaseOrderDate")]
        public DateTime? PurchaseOrderDate { get; set; }

        [JsonProperty("purchaseOrderChangedDate")]
        public DateTime? PurchaseOrderChangedDate { get; set; }

        [JsonProperty("purchaseOrderStateChangedDate")]
        public DateTime? PurchaseOrderStateChangedDate { get; set; }

        [JsonProperty("purchaseOrderType")]
        public string PurchaseOrderType { get; set; }

        [JsonProperty("dealCode")]
        public string DealCode { get; set; }

        [JsonProperty("paymentMethod")]
        public string PaymentMethod { get; set; }

        [JsonProperty("buyingParty")]
        public PartyIdentification BuyingParty { get; set; }

        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipToParty")]
        public PartyIdentification ShipToParty { get; set; }

        [JsonProperty("billToParty")]
        public PartyIdentification BillToParty { get; set; }

        [JsonProperty("shipWindow")]
        public string ShipWindow { get; set; }

        [JsonProperty("deliveryWindow")]
        public string DeliveryWindow { get; set; }

        [JsonProperty("items")]
        [XmlArrayItem("Item")]
        public List<OrderItem> Items { get; set; }
    }

    /// <summary>
    /// One line of a purchase order.
    /// </summary>
    public class OrderItem
    {
        [JsonProperty("itemSequenceNumber")]
        public string ItemSequenceNumber { get; set; }

        [JsonProperty("amazonProductIdentifier")]
        public string AmazonProductIdentifier { get; set; }

        [JsonProperty("vendorProductIdentifier")]
        public string VendorProductIdentifier { get; set; }

        [JsonProperty("orderedQuantity")]
        public ItemQuantity OrderedQuantity { get; set; }

        [JsonProperty("isBackOrderAllowed")]
        public bool? IsBackOrderAllowed { get; set; }

        [JsonProperty("netCost")]
        public Money NetCost { get; set; }

        [JsonProperty("listPrice")]
        public Money ListPrice { get; set; }
    }

    /// <summary>
    /// One page of purchase orders.
    /// </summary>
    public class OrderList
    {
        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }

        [JsonProperty("orders")]
        public List<Order> Orders { get; set; }
    }
}
