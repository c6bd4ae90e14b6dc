using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to a nested route. The {id} placeholder stands for the parent purchase order and has to be
/// filled in before the path can be requested. quantity is decimal, but receivedQuantity is int, so
/// a fractional ordered quantity cannot be matched exactly by a received count. serialNumbers is
/// one string rather than a list.
/// </summary>
[RestApiResource("procurement/purchaseorders/{id}/lineitems")]
public class PurchaseOrderItem : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
{
    /// <summary>
    /// Indicates whether the line item was back ordered.
    /// </summary>
    public bool? backorderedFlag { get; set; }

    /// <summary>
    /// The member that cancelled the purchase order line item.
    /// </summary>
    public string canceledBy { get; set; }

    /// <summary>
    /// Whether or not the PO line item was canceled
    /// </summary>
    public bool? canceledFlag { get; set; }

    /// <summary>
    /// Why the PO line item was canceled
    /// </summary>
    public string canceledReason { get; set; }

    /// <summary>
    /// Whether or not the purchase order line item is closed.
    /// </summary>
    public bool? closedFlag { get; set; }

    /// <summary>
    /// Date the PO line item was canceled.
    /// </summary>
    public DateTime? dateCanceled { get; set; }

    /// <summary>
    /// Date the PO line item was canceled, in UTC.
    /// </summary>
    public DateTime? dateCanceledUtc { get; set; }

    /// <summary>
    /// Catalog item's description populates in this field, but can be overridden.
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// Allows PO line item's internal notes to be seen by vendors on Acknowledgement and Receipt notices.
    /// </summary>
    public bool? displayInternalNotesFlag { get; set; }

    /// <summary>
    /// Date by which vendor should ship the product.
    /// </summary>
    public DateTime? expectedShipDate { get; set; }

    /// <summary>
    /// Additional notes not to be included on communications to customers or vendors, including acknowledgement notices or receipts.
    /// </summary>
    public string internalNotes { get; set; }

    /// <summary>
    /// Line number of the PO line item.
    /// </summary>
    public int? lineNumber { get; set; }

    /// <summary>
    /// Packing slip number.
    /// </summary>
    public string packingSlip { get; set; }

    /// <summary>
    /// Catalog item desired to be ordered.
    /// </summary>
    public IvItemReference product { get; set; }

    /// <summary>
    /// Purchase order associated with this PO line item.
    /// </summary>
    public int? purchaseOrderId { get; set; }

    /// <summary>
    /// PO line item quantity.
    /// </summary>
    public decimal? quantity { get; set; }

    /// <summary>
    /// Tracks the quantity of a purchase order as it is received the warehouse.
    /// </summary>
    public int? receivedQuantity { get; set; }

    /// <summary>
    /// Serial numbers associated with PO line item, if applicable.
    /// </summary>
    public string serialNumbers { get; set; }

    /// <summary>
    /// Ship date of the PO line item.
    /// </summary>
    public DateTime? shipDate { get; set; }

    /// <summary>
    /// Shipping method such as USPS, Air, Ground, Overnight, etc.
    /// </summary>
    public ShipmentMethodReference shipmentMethod { get; set; }

    /// <summary>
    /// PO line item's tax amount.
    /// </summary>
    public decimal? tax { get; set; }

    /// <summary>
    /// Tracking number on package, if applicable.
    /// </summary>
    public string trackingNumber { get; set; }

    /// <summary>
    /// Unit cost of the catalog item, used to calculate amount.
    /// </summary>
    public decimal? unitCost { get; set; }

    /// <summary>
    /// Unit of measure of the item on the PO line.
    /// </summary>
    public BaseReference unitOfMeasure { get; set; }

    /// <summary>
    /// Vendor order number.
    /// </summary>
    public string vendorOrderNumber { get; set; }

    /// <summary>
    /// Warehouse to which the items on the purchase order line are being inventoried.
    /// </summary>
    public WarehouseReference warehouse { get; set; }

    /// <summary>
    /// Warehouse bin to which the items on the purchase order line are being inventoried.
    /// </summary>
    public WarehouseBinReference warehouseBin { get; set; }

    /// <summary>
    /// Provides the received product status
    /// </summary>
    public string receivedStatus { get; set; }

    /// <summary>
    /// Defines the CustomFields object.
    /// </summary>
    [XmlArrayItem("customField")]
    public List<CustomFieldValue> customFields { get; set; }
}
