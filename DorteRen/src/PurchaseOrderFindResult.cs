using System;

namespace DorteRen
{
    /// <summary>
    /// Summary description for PurchaseOrderFindResult
    /// </summary>
    public class PurchaseOrderFindResult
    {
        /// <summary>
        /// Unique identifier of the purchase order.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Unique identifier of a vendor company..
        /// </summary>
        public int? VendorCompanyId { get; set; }
        /// <summary>
        /// Name of a vendor company.
        /// </summary>
        public string VendorCompanyName { get; set; }
        /// <summary>
        /// Unique identifier of a vendor contact.
        /// </summary>
        public int? VendorContactId { get; set; }
        /// <summary>
        /// Name of a vendor contact.
        /// </summary>
        public string VendorContactName { get; set; }
        /// <summary>
        /// Unique identifier of a vendor company's address.
        /// </summary>
        public int? VendorCompanyAddressId { get; set; }
        /// <summary>
        /// Vendor Order Number.
        /// </summary>
        public string VendorOrderNumber { get; set; }
        /// <summary>
        /// Vendor Invoice Number.
        /// </summary>
        public string VendorInvoiceNumber { get; set; }
        /// <summary>
        /// Indicates whether drop shipment is allowed or not.
        /// </summary>
        public bool? IsDropShipped { get; set; }
        /// <summary>
        /// Identifier for the warehouse to ship the purchase order to.
        /// </summary>
        public string ShipToWarehouse { get; set; }
        /// <summary>
        /// Unique identifier of particular ship to company.
        /// </summary>
        public int? ShipToCompanyId { get; set; }
        /// <summary>
        /// Name of ship to company.
        /// </summary>
        public string ShipToCompanyName { get; set; }
        /// <summary>
        /// Unique identifier of a ship to company's address.
        /// </summary>
        public int? ShipToCompanyAddressId { get; set; }
        /// <summary>
        /// Date of purchase.
        /// </summary>
        public DateTime? PurchaseDate { get; set; }
        /// <summary>
        /// Total cost of the purchase order, including all tax, fees, freight charges, discount, etc.
        /// </summary>
        public decimal? Total { get; set; }
        /// <summary>
        /// Freight cost.
        /// </summary>
        public decimal? FreightCost { get; set; }
        /// <summary>
        /// Date by which the goods are to be shipped.
        /// </summary>
        public DateTime? ShipDate { get; set; }
        /// <summary>
        /// Tracking for the purchase order assigned by the logistics company .
        /// </summary>
        public string TrackingNumber { get; set; }
        /// <summary>
        /// The logistics company that will distribute and ship the goods.
        /// </summary>
        public string ShipmentMethod { get; set; }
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
        /// The name of the user that last updated the purchase order.
        /// </summary>
        public string UpdateBy { get; set; }
        /// <summary>
        /// Date on which the purchase order was last updated.
        /// </summary>
        public DateTime? LastUpdated { get; set; }
    }
}
