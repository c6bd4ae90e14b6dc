using System;
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties belonging to a PurchaseOrder.
    /// </summary>
    public class PurchaseOrder
    {
        /// <summary>
        /// Unique identifier for the PurchaseOrder from the database.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Vendor-Company object  which de-crypt the particular vendor company from the database as ReferenceCode
        /// </summary>
        public CompanyReference VendorCompany { get; set; }
        /// <summary>
        /// Vendor-Contact object which describe the Contact reference for particular VendorCompany
        /// </summary>
        public ContactReference VendorContact { get; set; }
        /// <summary>
        /// Vendor-Company-Address object which decrypt the particular vendor-company-address from the database as ReferenceCode
        /// if the property IsDropShipped is set to true then velriren fetches the address as following hierarchy:
        ///    1. VendorCompany-Address
        ///    2. DropShipAddress
        /// if the property IsDropShipped is false then address will be fetched from VendorCompany-Address.
        /// </summary>
        public PurchasingCompanyAddress VendorCompanyAddress { get; set; }
        /// <summary>
        /// Indicates whether to ship the Purchase Order directly to the customer or not.
        /// </summary>
        public bool IsDropShipped { get; set; }
        /// <summary>
        /// Indentifier for the warehouse to ship the purchase order to.
        /// </summary>
        public string ShipToWarehouse { get; set; }
        /// <summary>
        /// An object that will represent the company reference for the particular ShipToCompany from where the Purchase Order
        /// is to be shipped.
        /// </summary>
        public CompanyReference ShipToCompany { get; set; }
        /// <summary>
        /// Where to ship the customer's purchase order. 
        /// This is used only if the value for the property IsDropShipped is true.
        /// </summary>
        public PurchasingCompanyAddress DropShipAddress { get; set; }
        /// <summary>
        /// The Purchase Order number.
        /// </summary>
        public string PoNumber { get; set; }
        /// <summary>
        /// The date and time the Purchase Order was issued.
        /// </summary>
        public DateTime PurchaseDate { get; set; }
        /// <summary>
        /// The Vendor's reference number for this Purchase Order.
        /// </summary>
        public string VendorOrderNumber { get; set; }
        /// <summary>
        /// The Vendor's invoice number.
        /// </summary>
        public string VendorInvoiceNumber { get; set; }
        /// <summary>
        /// The Billing terms to be applied to this Purchase Order.
        /// </summary>
        public string BillingTerms { get; set; }
        /// <summary>
        /// The Sub total of the Purchase Order. This does not include freight cost, miscalaneous charges, discount, tax, etc.
        /// </summary>
        public decimal SubTotal { get; set; }
        /// <summary>
        /// The Freight cost of the Purchase Order.
        /// </summary>
        public decimal FreightCost { get; set; }
        /// <summary>
        /// The Total cost of the Purchase Order, including all tax, fees, discount, etc.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// The name of the Company's location that is entering this Purchase Order.
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// The name of the Business Unit that entered the Purchase Order.
        /// </summary>
        public string BusinessUnit { get; set; }
        /// <summary>
        /// The name of the User that entered the Purchase Order into Unified.
        /// </summary>
        public string EnteredBy { get; set; }
        /// <summary>
        /// The Shipping carrier that will be responsible for shipping the Product Demands listed on this Purchase Order to their destination.
        /// </summary>
        public string ShipmentMethod { get; set; }
        /// <summary>
        /// The date the shipment of Product Demands listed on this Purchase Order left the location from where it was shipped.
        /// </summary>
        public DateTime? ShipDate { get; set; }
        /// <summary>
        /// The shipping carrier's tracking number for the Product Demands listed on this Purchase Order.
        /// </summary>
        public string TrackingNumber { get; set; }
        /// <summary>
        /// Any special instructions related to the shipment of the Purchase Order.
        /// </summary>
        public string ShippingInstructions { get; set; }
        /// <summary>
        /// Indicated whether this Purchase Order has been closed or not.
        /// </summary>
        public bool IsClosed{get;set;}
        /// <summary>
        /// Date on which this Purchase Order was closed
        /// </summary>
        public DateTime? DateClosed { get; set; }
        /// <summary>
        /// List of PurchaseOrderLineItems in the respective Purchase Order.
        /// </summary>
        public List<PurchaseOrderLineItem> LineItems { get; set; }
    }
}
