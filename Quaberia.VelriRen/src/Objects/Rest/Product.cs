using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Common;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;


namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to the procurement/products endpoint. Most members are nullable so that an absent value
/// stays distinct from a real zero or false. billableOption and productClass are plain enums, so
/// they always serialise with a value, and an unset one sends the enum's default member rather than
/// leaving the field out. Property names are lower camel case to match the JSON field names
/// directly, with no JsonProperty attributes. Renaming a member changes the wire name and breaks
/// round trips with the API. The descriptions speak of forecast details because the same record
/// also shows up as a forecast line on tickets, projects, sales orders, opportunities and invoices.
/// The readOnly members are filled by the server, and values written to them are not expected to be
/// honoured.
/// </summary>
[RestApiResource("procurement/products")]
public class Product : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
{
    /// <summary>
    /// [ optional, default: null ] Standard VelriRen Reference indicating what the parent catalog item of the forecast is that is
    /// associated to this detail. 
    /// </summary>
    public CatalogItemReference catalogItem { get; set; }

    /// <summary>
    /// [ optional, default: null ] The service ticket description associated to the service ticket forecast detail. This value displays to the
    /// user in forecast editing screens and the "Adjustment Description" field on the invoice.
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// [ optional, default: null ] The relative sequence number of the service ticket forecast detail item within the forecast.
    /// </summary>
    public decimal? sequenceNumber { get; set; }

    /// <summary>
    /// [ optional, default: null ] The consumable/adjustment quantity of the service ticket forecast detail.
    /// </summary>
    public decimal? quantity { get; set; }

    /// <summary>
    /// [ optional, default: null ] The price of the consumable/adjustment invoice.
    /// </summary>
    public decimal? price { get; set; }

    /// <summary>
    /// [ optional, default: null ] The cost of the consumable/adjustment for profit margin calculations.
    /// </summary>
    public decimal? cost { get; set; }

    /// <summary>
    /// [ optional, default: null ] The dollar amount of the discount applied to the consumables (if it is discounted).
    /// </summary>
    public decimal? discount { get; set; }

    /// <summary>
    /// [ optional, default: null ] The method in which the price when consumables are marked up. This field is used to determine
    /// the specific options available on the price method drop-down (e.g. Spot Price, Difference Price, Markup, Margin).
    /// </summary>
    public PriceMethodEnum? priceMethod { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The billable option of the product.
    /// </summary>
    public BillableOptionEnum billableOption { get; set; }

    /// <summary>
    /// [ optional, default: null ] The default agreement code to which the consumables/adjustment is applied.
    /// </summary>
    public AgreementReference agreement { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The forecast location sent to procurement.
    /// </summary>
    public int? locationId { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The forecast department sent to procurement.
    /// </summary>
    public int? businessUnitId { get; set; }

    /// <summary>
    /// [ optional, default: null ] The vendor of the catalog item. This field can be overridden from the Catalog Item
    /// Edit screen to log the product information received from the vendor.
    /// </summary>
    public CompanyReference vendor { get; set; }

    /// <summary>
    /// [ optional, default: null ] The identifier of the manufacturer or vendor for the catalog item being forecasted. This field can be
    /// overridden from the Catalog Item Edit screen to change the SKU received from the vendor.
    /// </summary>
    public string vendorSku { get; set; }

    /// <summary>
    /// [ optional, default: null ] The flag indicating if the consumables are taxed in the currency on the agreement.
    /// </summary>
    public bool? taxableFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicates whether or not the product in this forecast detail should ship directly from the vendor.
    /// </summary>
    public bool? dropshipFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicates whether or not the product in this forecast detail is a special order.
    /// </summary>
    public bool? specialOrderFlag { get; set; }

    /// <summary>
    /// [ optional, default: false ] Boolean indicating if this product should be available to be added to phases on project forecasts.
    /// </summary>
    public bool? phaseProductFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The flag indicating if the entire forecast detail has been cancelled.
    /// </summary>
    public bool? cancelledFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The total quantity on the forecast that has been cancelled. Can be a partial or full cancellation.
    /// </summary>
    public decimal? quantityCancelled { get; set; }

    /// <summary>
    /// [ optional, default: null ] The reason why the forecast detail has been cancelled.
    /// </summary>
    public string cancelledReason { get; set; }

    /// <summary>
    /// [ optional, default: null ] The line item describing the product quantity. You can choose from the default catalog item description
    /// or enter a customer specific description that could be useful in any communication with the customer.
    /// </summary>
    public string customerDescription { get; set; }

    /// <summary>
    /// [ optional, default: null ] A note indicating anything specific to the forecast detail that could be used internally with
    /// other technicians in the company.
    /// </summary>
    public string internalNotes { get; set; }

    /// <summary>
    /// [ optional, default: null ] True indicates that product should be supplied by subcontractor.
    /// </summary>
    public bool? productSuppliedFlag { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The address Id of the subcontractor ship to address, if defined.
    /// </summary>
    public int? subContractorShipToId { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The maximum amount the subcontractor will spend on purchasing materials.
    /// </summary>
    public decimal? subContractorAmountLimit { get; set; }

    /// <summary>
    /// [ readOnly ] The recurring details of the forecast item.
    /// </summary>
    public ProductRecurring recurring { get; set; }

    /// <summary>
    /// [ readOnly ] The service level agreement attached to the product.
    /// </summary>
    public SlaReference sla { get; set; }

    /// <summary>
    /// [ readOnly ] Indicates whether this forecast is for a ticket, project, invoice, sales order or opportunity.
    /// </summary>
    public EntityTypeReference entityType { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Standard VelriRen Reference that is populated when a forecast item is a service ticket product.
    /// </summary>
    public TicketReference ticket { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Standard VelriRen Reference that is populated when a forecast item is a project product.
    /// </summary>
    public ProjectReference project { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Standard VelriRen Reference that is populated when a forecast item is a sales order product.
    /// </summary>
    public SalesOrderReference salesOrder { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Standard VelriRen Reference that is populated when a forecast item is an opportunity product.
    /// </summary>
    public OpportunityReference opportunity { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Standard VelriRen Reference that is populated when a forecast item is an invoice product.
    /// </summary>
    public InvoiceReference invoice { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The id of the forecast detail.
    /// </summary>
    public int? forecastDetailId { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The Id of the member who cancelled the product.
    /// </summary>
    public int? cancelledBy { get; set; }

    /// <summary>
    /// [ optional, default: null ] The date the product was cancelled.
    /// </summary>
    public DateTime? cancelledDate { get; set; }

    /// <summary>
    /// [ optional, default: null ] The warehouse that the product should be served by.
    /// </summary>
    public string warehouse { get; set; }

    /// <summary>
    /// [ optional, default: null ] The warehouse bin that the product will be pulled from.
    /// </summary>
    public string warehouseBin { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] Date of the purchase.
    /// </summary>
    public DateTime? purchaseDate { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The ID used to track and correlate the product to other records in your VelriRen system.
    /// Use strings that tie back to your product records.
    /// </summary>
    public string integrationXRef { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The standard MSRP retail price for a given catalog item.
    /// </summary>
    public decimal? listPrice { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The list of serial numbers for this product. For editing serial numbers, please use the endpoint 
    /// `procurement/serialNumbers` to manipulate serial numbers.
    /// </summary>
    public int[] serialNumberIds { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The reference object of company that the product picked from default.
    /// </summary>
    public CompanyReference company { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The reference object of the forecast status of the product.
    /// </summary>
    public OpportunityStatusReference forecastStatus { get; set; }

    /// <summary>
    /// [ optional, default: Stockable ] The product type, such as Stockable, Non-Stockable, Service or Kit.
    /// </summary>
    public ProductClassEnum productClass { get; set; }

    /// <summary>
    /// [ optional, default: false ] Indicates whether or not the product in this forecast detail should be marked as Needs to Purchase.
    /// </summary>
    public bool? needToPurchaseFlag { get; set; }

    /// <summary>
    /// [ optional, default: null ] The quantity to be purchased. Setting needToPurchaseFlag is not required
    /// to set the Needs to Order Qty.
    /// </summary>
    public int? needToOrderQuantity { get; set; }

    /// <summary>
    /// [ readOnly, default: false ] Indicates whether or not the product is held as minimum stock.
    /// </summary>
    public bool? minimumStockFlag { get; set; }

    /// <summary>
    /// [ optional, default: false ] If true, the inventory line items that make up the catalog item will be automatically added to the forecast.
    /// </summary>
    public bool? addComponentsFlag { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] True when the parent opportunity has "Bypass opportunity update when adding/updating products"
    /// selected.
    /// </summary>
    public bool? bypassForecastUpdate { get; set; }

    /// <summary>
    /// [ optional, default: null ] The value of custom field.
    /// </summary>
    public List<CustomFieldValue> customFields { get; set; }
}

/// <summary>
/// Holds the recurring part of a product. Revenue, cost and cycle count are nullable. cycleType is
/// a plain enum, so it is always written out even when the other members are null. startDate and
/// endDate are set by the server when the item is added to or removed from the forecast.
/// </summary>
public class ProductRecurring
{
    /// <summary>
    /// [ optional, default: 0 ] The revenue of recurring product.
    /// </summary>
    public decimal? recurringRevenue { get; set; }

    /// <summary>
    /// [ optional, default: 0 ] The cost of recurring product.
    /// </summary>
    public decimal? recurringCost { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The date the recurring catalog item added to forecast.
    /// </summary>
    public DateTime? startDate { get; set; }

    /// <summary>
    /// [ readOnly, default: null ] The date the recurring catalog item was removed from forecast.
    /// </summary>
    public DateTime? endDate { get; set; }

    /// <summary>
    /// [ optional, default: null ] The bill cycle ID when the item is billable on the forecast.
    /// </summary>
    public int? billCycleId { get; set; }

    /// <summary>
    /// [ optional, default: null ] Indicating how many cycles the recurring catalog item should remain active on the forecast.
    /// </summary>
    public int? cycles { get; set; }

    /// <summary>
    /// [ optional, default: null ] The specific cycle type of the forecast item.
    /// </summary>
    public CycleTypeEnum cycleType { get; set; }
}
