using System;
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties belonging to a Product.
    /// </summary>
    public class PurchaseOrderLineItem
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
        /// The line number of this Product.
        /// </summary>
        public int? LineNumber { get; set; }
        /// <summary>
        /// The description of this Product.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Quantity to be ordered.
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// Unit of Measure of the item.
        /// </summary>
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// The cost of the Item.
        /// </summary>
        public decimal? UnitCost { get; set; }
        /// <summary>
        /// The Shipping carrier that is being used to ship the Item on this Line.
        /// </summary>
        public string ShipmentMethod { get; set; }
        /// <summary>
        /// The Tracking number from the Shipping carrier.
        /// </summary>
        public string TrackingNumber { get; set; }
        /// <summary>
        /// The date this item was dhipped.
        /// </summary>
        public DateTime? ShipDate { get; set; }
        /// <summary>
        /// Vendor's Reference number for this Item.
        /// </summary>
        public string VendorOrderNumber { get; set; }
        /// <summary>
        /// Indicates whether the entire Quantity on this line was backordered.
        /// </summary>
        public bool? IsBackordered { get; set; }
        /// <summary>
        /// Date this item will be shipped.
        /// </summary>
        public DateTime? ExpectedShipDate { get; set; }
        /// <summary>
        /// Quantity of the item received.
        /// </summary>
        public int? ReceivedQuantity { get; set; }
        /// <summary>
        /// Serial number
        /// </summary>
        public string GenericSerialNumber { get; set; }
        /// <summary>
        /// List of serial numbers.
        /// </summary>
        public List<string> SerialNumbers { get; set; }
        /// <summary>
        /// Name of the warehouse to ship the product.
        /// </summary>
        public string ShipToWarehouse { get; set; }
        /// <summary>
        /// Name of the Bin from which the product is to be shipped.
        /// </summary>
        public string ShipToWarehouseBin { get; set; }
        /// <summary>
        /// A packing slip associate with the product.
        /// </summary>
        public string PackingSlip { get; set; }
        /// <summary>
        /// Indicates whether this Product demand is cancelled or not.
        /// </summary>
        public bool? IsCancelled { get; set; } 
        /// <summary>
        /// Indicates the reason of cancellation for this product demand.
        /// </summary>
        public string CancelReason { get; set; }
        /// <summary>
        /// Indicates whether this Product Demand is closed.
        /// </summary>
        public bool? IsClosed { get; set; }
    }
}
