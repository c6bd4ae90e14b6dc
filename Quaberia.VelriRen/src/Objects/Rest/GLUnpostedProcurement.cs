using System;
using Quaberia.VelriRen.Objects.Rest.References;
using Newtonsoft.Json;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Represents the VelriRen GL Unposted Procurement object.
    /// </summary>
    [RestApiResource("/finance/accounting/unpostedprocurement")]
    public class GLUnpostedProcurement : BaseVelriRenRestObject
    {
        /// <summary>
        /// Description of procurement.
        /// </summary>
		[JsonProperty("description")] 
        public string Description { get; set; }

        /// <summary>
        /// Id of unposted item associated with this procurement item.
        /// </summary>
		[JsonProperty("unpostedProductId")] 
        public string UnpostedProductId { get; set; }

        /// <summary>
        /// Location that this procurement item will be delivered to.
        /// </summary>
		[JsonProperty("locationId")] 
        public int? LocationId { get; set; }

        /// <summary>
        /// Department this item will be tied to.
        /// </summary>
		[JsonProperty("departmentId")] 
        public int? DepartmentId { get; set; }

        /// <summary>
        /// ProcurementType for this item.
        /// </summary>
		[JsonProperty("procurementType")] 
        public string ProcurementType { get; set; }

        /// <summary>
        /// Is a purchase order, needs to be the Id of a PO.
        /// </summary>
		[JsonProperty("purchaseOrder")] 
        public PurchaseOrderReference PurchaseOrder { get; set; }

        /// <summary>
        /// Date Item was purchased.
        /// </summary>
		[JsonProperty("purchaseDate")] 
        public DateTime? PurchaseDate { get; set; }

        /// <summary>
        /// UPS or FedEx tracking number for this Item.
        /// </summary>
		[JsonProperty("trackingNumber")] 
        public string TrackingNumber { get; set; }

        /// <summary>
        /// Billing terms for Item.
        /// </summary>
		[JsonProperty("billingTerms")] 
        public BillingTermsReference BillingTerms { get; set; }

        /// <summary>
        /// Currency for Item.
        /// </summary>
		[JsonProperty("currency")] 
        public CurrencyReference Currency { get; set; }

        /// <summary>
        /// Total amount for this Item.
        /// </summary>
		[JsonProperty("total")] 
        public double? Total { get; set; }

        /// <summary>
        /// Tax Code for this Item (defaults to Company Tax Code).
        /// </summary>
        /// <example>Taxable - NY</example>
		[JsonProperty("taxCode")] 
        public TaxCodeReference TaxCode { get; set; }

        /// <summary>
        /// Is this item taxed by Avalara.
        /// </summary>
		[JsonProperty("avalaraTaxFlag")] 
        public bool? AvalaraTaxFlag { get; set; }

        /// <summary>
        /// False if this Item is marked as tax exempt.
        /// </summary>
		[JsonProperty("itemTaxableFlag")] 
        public bool? ItemTaxableFlag { get; set; }

        /// <summary>
        /// False if the PO this item is associated with is marked as tax exempt.
        /// </summary>
		[JsonProperty("purchaseOrderTaxableFlag")] 
        public bool? PurchaseOrderTaxableFlag { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("stateTaxFlag")] 
        public bool? StateTaxFlag { get; set; }

        /// <summary>
        /// State Tax code.
        /// </summary>
		[JsonProperty("stateTaxXref")] 
        public string StateTaxXref { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("stateTaxAmount")] 
        public double? StateTaxAmount { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("countyTaxFlag")] 
        public bool? CountyTaxFlag { get; set; }

        /// <summary>
        /// County Tax code.
        /// </summary>
		[JsonProperty("countyTaxXref")] 
        public string CountyTaxXref { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("countyTaxAmount")] 
        public double? CountyTaxAmount { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("cityTaxFlag")] 
        public bool? CityTaxFlag { get; set; }

        /// <summary>
        /// City Tax code.
        /// </summary>
		[JsonProperty("cityTaxXref")] 
        public string CityTaxXref { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("cityTaxAmount")] 
        public double? CityTaxAmount { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("countryTaxFlag")] 
        public bool? CountryTaxFlag { get; set; }

        /// <summary>
        /// Country Tax code.
        /// </summary>
		[JsonProperty("countryTaxXref")] 
        public string CountryTaxXref { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("countryTaxAmount")] 
        public double? CountryTaxAmount { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("compositeTaxFlag")] 
        public bool? CompositeTaxFlag { get; set; }

        /// <summary>
        /// Composite Tax code.
        /// </summary>
		[JsonProperty("compositeTaxXref")] 
        public string CompositeTaxXref { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("compositeTaxAmount")] 
        public double? CompositeTaxAmount { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("levelSixTaxFlag")] 
        public bool? LevelSixTaxFlag { get; set; }

        /// <summary>
        /// Level Six Tax code.
        /// </summary>
		[JsonProperty("levelSixTaxXref")] 
        public string LevelSixTaxXref { get; set; }

        /// <summary>
        /// Do not set. This is autocalculated by the API.
        /// </summary>
		[JsonProperty("levelSixTaxAmount")] 
        public double? LevelSixTaxAmount { get; set; }

        /// <summary>
        /// Total tax.
        /// </summary>
		[JsonProperty("taxTotal")] 
        public double? TaxTotal { get; set; }

        /// <summary>
        /// Customer reference.
        /// </summary>
		[JsonProperty("customer")] 
        public CompanyReference Customer { get; set; }

        /// <summary>
        /// Vendor.
        /// </summary>
		[JsonProperty("vendor")] 
        public CompanyReference Vendor { get; set; }

        /// <summary>
        /// Vendor account number.
        /// </summary>
		[JsonProperty("vendorAccountNumber")] 
        public string VendorAccountNumber { get; set; }

        /// <summary>
        /// Vendor invoice number.
        /// </summary>
		[JsonProperty("vendorInvoiceNumber")] 
        public string VendorInvoiceNumber { get; set; }

        /// <summary>
        /// Vendor invoice date.
        /// </summary>
		[JsonProperty("vendorInvoiceDate")] 
        public DateTime? VendorInvoiceDate { get; set; }

        /// <summary>
        /// Taxable freight flag.
        /// </summary>
		[JsonProperty("taxFreightFlag")] 
        public bool? TaxFreightFlag { get; set; }

        /// <summary>
        /// Freight tax total.
        /// </summary>
		[JsonProperty("freightTaxTotal")] 
        public double? FreightTaxTotal { get; set; }

        /// <summary>
        /// Freight cost.
        /// </summary>
		[JsonProperty("freightCost")] 
        public double? FreightCost { get; set; }

        /// <summary>
        /// Date closed.
        /// </summary>
		[JsonProperty("dateClosed")] 
        public DateTime? DateClosed { get; set; }
    }
}
