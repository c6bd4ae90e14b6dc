using System;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to update a Purchase Order.
    /// </summary>
    public class PurchaseOrderUpdateValues
    {
        /// <summary>
        /// Unique identifier for the purchase order.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Vendor company id
        /// </summary>
        public int? VendorCompanyId { get; set; }
        /// <summary>
        /// Vendor contact id
        /// </summary>
        public int? VendorContactId { get; set; }
        /// <summary>
        /// Vendor company address id
        /// </summary>
        public int? VendorCompanyAddressId { get; set; }
        /// <summary>
        /// Indicates whether drop shipment is allowed or not.
        /// </summary>
        public bool? IsDropShipped { get; set; }
        /// <summary>
        /// Indentifier for the warehouse to ship the purchase order to.
        /// </summary>
        public string ShipToWarehouse { get; set; }
        /// <summary>
        /// ID of the shipping company.
        /// </summary>
        public int? ShipToCompanyId { get; set; }
        /// <summary>
        /// ID of the shipping company's address.
        /// </summary>
        public int? ShipToCompanyAddressId { get; set; }
        /// <summary>
        /// Purchase Order number.
        /// </summary>
        public string PoNumber { get; set; }
        /// <summary>
        /// Date of purchasing.
        /// </summary>
        public DateTime? PurchaseDate { get; set; }
        /// <summary>
        /// Vendor Order Number.
        /// </summary>
        public string VendorOrderNumber { get; set; }
        /// <summary>
        /// Vendor Invoice Number.
        /// </summary>
        public string VendorInvoiceNumber { get; set; }
        /// <summary>
        /// Billing Terms.
        /// </summary>
        public string BillingTerms { get; set; }
        /// <summary>
        /// Freight cost if the purchase order is to be shipped.
        /// </summary>
        public decimal? FreightCost { get; set; }
        /// <summary>
        /// Total cost of the purchase order.
        /// </summary>
        public decimal? Total { get; set; }
        /// <summary>
        /// Name of the location.
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// Name of the business unit.
        /// </summary>
        public string BusinessUnit { get; set; }
        /// <summary>
        /// The name of the member that entered the purchase order.
        /// </summary>
        public string EnteredBy { get; set; }
        /// <summary>
        /// Name of the logistics company that will distribute and ship the goods.
        /// </summary>
        public string ShipmentMethod { get; set; }
        /// <summary>
        /// Date by which the goods should be shipped.
        /// </summary>
        public DateTime? ShipDate { get; set; }
        /// <summary>
        /// Tracking number of the purchase order assigned by the carrier.
        /// </summary>
        public string TrackingNumber { get; set; }
        /// <summary>
        /// Shipping instructions associated with the purchase order.
        /// </summary>
        public string ShippingInstructions { get; set; }
        /// <summary>
        /// Indicates whether the purchase order is closed or not.
        /// </summary>
        public bool? IsClosed { get; set; }
        /// <summary>
        /// Date on which the purchase order was closed.
        /// </summary>
        public DateTime? DateClosed { get; set; }
        /// <summary>
        /// Address to which the goods are to be shipped.
        /// </summary>
        public DropShipAddress DropShipAddress { get; set; } 
    }
}
