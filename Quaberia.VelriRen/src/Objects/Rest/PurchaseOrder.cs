using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to procurement/purchaseorders. freightCost, freightTaxTotal, salesTax, subTotal and total
/// are non-nullable decimals. Because of that they always serialise, and an untouched instance
/// sends 0 instead of leaving them out. On a partial update that could overwrite stored amounts.
/// total is subTotal plus freight cost, with tax added when it applies. For example, a subTotal of
/// 100 and a freightCost of 10 give 110 before tax. The line items are excluded from JSON, so they
/// are never sent or read with the order body. They are fetched from the line item endpoint, and
/// the list appears only in XML, as purchaseOrderItem elements.
/// </summary>
[RestApiResource("procurement/purchaseorders")]
public class PurchaseOrder : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
{
    /// <summary>
    /// Business unit associated with the purchase order.
    /// </summary>
    public int? businessUnitId { get; set; }

    /// <summary>
    /// Optional field to include reason that the purchase order was canceled.
    /// </summary>
    public string cancelReason { get; set; }

    /// <summary>
    /// Flag indicating whether PO is closed.
    /// </summary>
    public bool? closedFlag { get; set; }

    /// <summary>
    /// Freeform text field for the drop shipping address.
    /// </summary>
    public string customerCity { get; set; }

    /// <summary>
    /// Company for whom the purchase order is being placed.
    /// </summary>
    public CompanyReference customerCompany { get; set; }

    /// <summary>
    /// Contact at company for whom the purchase order is being placed.
    /// </summary>
    public ContactReference customerContact { get; set; }

    /// <summary>
    /// Country of the drop shipping address.
    /// </summary>
    public CountryReference customerCountry { get; set; }

    /// <summary>
    /// Extension of contact's phone number for drop shipping address.
    /// </summary>
    public string customerExtension { get; set; }

    /// <summary>
    /// Freeform text field for the drop shipping address.
    /// </summary>
    public string customerName { get; set; }

    /// <summary>
    /// Contact's phone number for drop shipping address.
    /// </summary>
    public string customerPhone { get; set; }

    /// <summary>
    /// Site to where PO is being shipped.
    /// </summary>
    public SiteReference customerSite { get; set; }

    /// <summary>
    /// Name of site where PO is shipping to.
    /// </summary>
    public string customerSiteName { get; set; }

    /// <summary>
    /// Freeform text field for the drop shipping address.
    /// </summary>
    public string customerState { get; set; }

    /// <summary>
    /// Freeform text field for the drop shipping address.
    /// </summary>
    public string customerStreetLine1 { get; set; }

    /// <summary>
    /// Freeform text field for the drop shipping address.
    /// </summary>
    public string customerStreetLine2 { get; set; }

    /// <summary>
    /// Freeform text field for the drop shipping address.
    /// </summary>
    public string customerZip { get; set; }

    /// <summary>
    /// The date the purchase order was closed.
    /// </summary>
    public DateTime? dateClosed { get; set; }

    /// <summary>
    /// Flag tracking whether or not the PO should ship directly to the customer instead of through the purchasing warehouse.
    /// </summary>
    public bool? dropShipCustomerFlag { get; set; }

    /// <summary>
    /// Name of member creating the purchase order.
    /// </summary>
    public string enteredBy { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] Freight cost.
    /// </summary>
    public decimal freightCost { get; set; }

    /// <summary>
    /// Freight's packing slip number.
    /// </summary>
    public string freightPackingSlip { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] Freight tax total.
    /// </summary>
    public decimal freightTaxTotal { get; set; }

    /// <summary>
    /// Freeform additional field.
    /// </summary>
    public string internalNotes { get; set; }

    /// <summary>
    /// Location associated with the purchase order.
    /// </summary>
    public int? locationId { get; set; }

    /// <summary>
    /// Purchase order date.
    /// </summary>
    public DateTime? poDate { get; set; }

    /// <summary>
    /// Purchase order number.
    /// </summary>
    public string poNumber { get; set; }

    /// <summary>
    /// Coming from vendor's sales tax settings, if applicable.
    /// </summary>
    public decimal salesTax { get; set; }

    /// <summary>
    /// Date by which the vendor should ship the order.
    /// </summary>
    public DateTime? shipmentDate { get; set; }

    /// <summary>
    /// Method of shipping.
    /// </summary>
    public ShipmentMethodReference shipmentMethod { get; set; }

    /// <summary>
    /// Freeform field for additional details regarding shipping instructions.
    /// </summary>
    public string shippingInstructions { get; set; }

    /// <summary>
    /// The status of the purchase order.
    /// 
    /// This is a part of a reference object so that if you are updating a purchase order status, all you need to provide is id.
    /// </summary>
    public PurchaseOrderStatusReference status { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] Rolled up total of all of the associated po entries for this purchase order.
    /// </summary>
    public decimal subTotal { get; set; }

    /// <summary>
    /// User will select a tax code, based off the tax code settings.
    /// </summary>
    public TaxCodeReference taxCode { get; set; }

    /// <summary>
    /// Flag indicating whether the freight portion is taxed.
    /// </summary>
    public bool? taxFreightFlag { get; set; }

    /// <summary>
    /// Flag indicating whether the PO portion is taxed.
    /// </summary>
    public bool? taxPoFlag { get; set; }

    /// <summary>
    /// Terms such as Net 15, Net 30, etc.
    /// </summary>
    public BillingTermsReference terms { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] Subtotal + freight cost, then tax will be added if necessary as well.
    /// </summary>
    public decimal total { get; set; }

    /// <summary>
    /// Tracking number for package.
    /// </summary>
    public string trackingNumber { get; set; }

    /// <summary>
    /// Used when receiving a purchase order to indicate whether or not the shipping information included as part of the purchase order should be updated based on the received values.
    /// </summary>
    public bool? updateShipmentInfo { get; set; }

    /// <summary>
    /// Used when receiving a purchase order to indicate whether or not the vendor order number included as part of the purchase order should be updated based on the received value.
    /// </summary>
    public bool? updateVendorOrderNumber { get; set; }

    /// <summary>
    /// Company that supplies the product.
    /// </summary>
    public CompanyReference vendorCompany { get; set; }

    /// <summary>
    /// Contact of record from whom to place the purchase order.
    /// </summary>
    public ContactReference vendorContact { get; set; }

    /// <summary>
    /// The received date of vendor invoice.
    /// </summary>
    public DateTime? vendorInvoiceDate { get; set; }

    /// <summary>
    /// The vendor invoice number.
    /// </summary>
    public string vendorInvoiceNumber { get; set; }

    /// <summary>
    /// Order number as is known to vendor. 
    /// </summary>
    public string vendorOrderNumber { get; set; }

    /// <summary>
    /// Shipping location of vendor.
    /// </summary>
    public SiteReference vendorSite { get; set; }

    /// <summary>
    /// Warehouse associated with the purchase order.
    /// </summary>
    public WarehouseReference warehouse { get; set; }

    /// <summary>
    /// Defines the Currency object.
    /// </summary>
    public CurrencyReference currency { get; set; }

    /// <summary>
    /// Contains objects for custom fields values.
    /// </summary>
    public List<CustomFieldValue> customFields { get; set; }

    /// <summary>
    /// Object containing purchase order items
    /// </summary>
    [JsonIgnore]
    [XmlArrayItem("purchaseOrderItem")]
    public List<PurchaseOrderItem> purchaseOrderItems {  get; set; }
}
