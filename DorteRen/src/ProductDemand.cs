using System;
using System.Web.Services.Protocols;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties belonging to a Product.
    /// </summary>
    public class ProductDemand
    {
        /// <summary>
        /// Unique identifier for the product demand.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// A unique identifier string for the Catalog Item on this Product.
        /// </summary>
        public string ItemIdentifier { get; set; }

        /// <summary>
        /// An object that represents the type of this Product.
        /// </summary>
        public ItemClass? ProductClass { get; set; }

        /// <summary>
        /// An object that contains references to the Vendor of this Product.
        /// </summary>
        public CompanyReference VendorCompany { get; set; }

        /// <summary>
        /// The Vendor's unique SKU for this Product.
        /// </summary>
        public string VendorSKU{ get; set; }

        /// <summary>
        /// The name of the Manufacturer of this Product.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// The Manufacturer's unique Part number.
        /// </summary>
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// The Location of the User that entered this Product Demand.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// The Business Unit of the User that entered this product demand.
        /// </summary>
        public string BusinessUnit { get; set; }

        /// <summary>
        /// The Warehouse this Product will get shipped to.
        /// </summary>
        public string ShipToWarehouse { get; set; }

        /// <summary>
        /// The Warehouse Bin within the ShipToWarehouse this product will get shipped to.
        /// </summary>
        public string ShipToWarehouseBin { get; set; }

        /// <summary>
        /// An object that contains refereces to where the product will get shipped to.
        /// </summary>
        public CompanyReference ShipToCompany { get; set; }

        /// <summary>
        /// An object that contains references to where the Product will get shipped to.
        /// </summary>
        public PurchasingCompanyAddress ShipToCompanyAddress { get; set; }

        /// <summary>
        /// An object that contains references to the Contact the Product will get shipped to.
        /// </summary>
        public ContactReference ShipToContact { get; set; }

        /// <summary>
        /// Quantity of this product that is committed but not invoiced.
        /// </summary>
        public int QuantityCommitted { get; set; }

        /// <summary>
        /// Quantity of this product that is Ordered but not yet received.
        /// </summary>
        public int QuantityAlreadyOrdered { get; set; }

        /// <summary>
        /// Quantity of this Product that is in stock, ready to be shipped.
        /// </summary>
        public int QuantitySatisfiedByWarehouseStock { get; set; }

        /// <summary>
        /// If there are any on hand quantities that are committed or the minimum stock level quantity is greater than 
        /// zero of this Item, this quantity will be greater than zero, otherwise 0.
        /// </summary>
        public int QuantityToOrder { get; set; }

        /// <summary>
        /// Minimun amount of this product that need to be on hand.
        /// </summary>
        public int MinimumStockLevelForItem { get; set; }

        /// <summary>
        /// Internal notes about this Product
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Describes the item.
        /// </summary>
        public string ItemDescription { get; set; }

        /// <summary>
        /// Retail price of this Item.
        /// </summary>
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// The cost of this item.
        /// </summary>
        public decimal? UnitCost { get; set; }

        /// <summary>
        /// The retail price before tax, discounts, etc
        /// </summary>
        public decimal? ProductPrice { get; set; }

        /// <summary>
        /// The product's cost not taking into consideration quanity or extended cost.
        /// </summary>
        public decimal? ProductCost { get; set; } 

        /// <summary>
        /// Indicates whether this is a billable Product. 
        /// TRUE if this Item is Billable, 
        /// FALSE if otherwise
        /// </summary>
        public bool IsBillable { get; set; }

        /// <summary>
        /// Incates whether this product should be invoiced.
        /// </summary>
        public bool IsInvoiced { get; set; }

        /// <summary>
        /// Indicates whether this Product is taxable or not.
        /// </summary>
        public bool IsTaxable { get; set; }

        /// <summary>
        /// The serial number of the item
        /// </summary>
        public string SerialNumber { get; set; } 

        /// <summary>
        /// Indicates whether this Product Demand is marked as Drop Shipped.
        /// </summary>
        public bool? IsDropShipped { get; set; } 

        /// <summary>
        /// Indicates whether this Product Demand is marked as Special Ordered.
        /// </summary>
        public bool? IsSpecialOrdered { get; set; } 

        /// <summary>
        /// The Shipping carrier that is being used to ship this Product Demand, e.g. UPS, USPS, FedEx, etc.
        /// </summary>
        public string ShipmentMethod { get; set; }

        /// <summary>
        /// The Tracking number given by the Shipment Method to track the shipment of this Product.
        /// </summary>
        public string TrackingNumber { get; set; }

        /// <summary>
        /// Any internal notes about this Product Demand.
        /// </summary>
        public string InternalNotes { get; set; }

        /// <summary>
        /// Date this Product Demand was created.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Date this Product Demand was last updated.
        /// </summary>
        public DateTime? UpdatedOn { get; set; }

        /// <summary>
        /// The User that last updated this Product Demand.
        /// </summary>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Used to add this Product to a Service Ticket.
        /// </summary>
        public int? ServiceTicketNumber { get; set; }

        /// <summary>
        /// The identifier of the Project this Product backs.
        /// </summary>
        public string Project { get; set; }

        /// <summary>
        /// The unique identifier of the Project this Product backs.
        /// </summary>
        public int? ProjectId { get; set; }

        /// <summary>
        /// The identifier of the Opportunity this Product backs.
        /// </summary>
        public string Opportunity { get; set; }

        /// <summary>
        /// The unique identifier of the Opportunity this Product backs.
        /// </summary>
        public int? OpportunityId { get; set; }

        /// <summary>
        /// The Sales Order Number for this Product.
        /// </summary>
        public int? SalesOrderNumber { get; set; }

        /// <summary>
        /// The unique identifier of the Invoice this Product backs.
        /// </summary>
        public int? InvoiceId { get; set; }

        /// <summary>
        /// The Invoice Number of the Invoice this Product backs.
        /// </summary>
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// The identifier of the Agreement this Product backs.
        /// </summary>
        public string Agreement { get; set; }

        /// <summary>
        /// The unique identifier of the Agreement this Product backs.
        /// </summary>
        public int? AgreementId { get; set; } 
    }
}
