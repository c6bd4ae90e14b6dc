using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Read from this API path. Only JSON names are pinned; XML output uses the PascalCase property
    /// names as they stand.
    /// </summary>
    [RestApiResource("/finance/accounting/unpostedinvoices")]
    public class GLUnpostedInvoice : BaseVelriRenRestObject
    {
        /// <summary>
        /// The internal system logging ID for the invoice.
        /// </summary>
        [JsonProperty("billingLogId")]
        public int? BillingLogId { get; set; }

        /// <summary>
        /// The location ID associated with the invoice.
        /// </summary>
        [JsonProperty("locationId")]
        public int? LocationId { get; set; }

        /// <summary>
        /// The department ID associated with the invoice.
        /// </summary>
        [JsonProperty("departmentId")]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// The company reference on which the invoice was issued to.
        /// </summary>
        [JsonProperty("company")]
        public CompanyReference Company { get; set; }

        /// <summary>
        /// The customer’s company number.
        /// </summary>
        [JsonProperty("accountNumber")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// The company reference which the invoice was billed to.
        /// </summary>
        [JsonProperty("billToCompany")]
        public CompanyReference BillToCompany { get; set; }

        /// <summary>
        /// The site reference which the invoice was billed to.
        /// </summary>
        [JsonProperty("billToSite")]
        public SiteReference BillToSite { get; set; }

        /// <summary>
        /// The company reference which the invoice was marked to be shipped to.
        /// </summary>
        [JsonProperty("shipToCompany")]
        public CompanyReference ShipToCompany { get; set; }

        /// <summary>
        /// The site reference which the invoice was marked to be shipped to.
        /// </summary>
        [JsonProperty("shipToSite")]
        public SiteReference ShipToSite { get; set; }

        /// <summary>
        /// The invoice number reference.
        /// </summary>
        [JsonProperty("invoiceNumber")]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// The date of which the invoice was issued.
        /// </summary>
        [JsonProperty("invoiceDate")]
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// The type of invoice.
        /// <para>[i – retainer invoice, I – invoice, F – forward invoice, P – prepayment invoice, C – credit invoice, R – refund invoice, D – deposit credit invoice, A – deposit credit tax, N/A – N/A]</para>
        /// </summary>
        [JsonProperty("invoiceType")]
        public string InvoiceType { get; set; }

        /// <summary>
        /// The invoice description.
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// The payment Terms which associated with an invoice.
        /// </summary>
        [JsonProperty("billingTerms")]
        public BillingTermsReference BillingTerms { get; set; }

        /// <summary>
        /// The due days are the same as billingTerm days.
        /// </summary>
        [JsonProperty("dueDays")]
        public string DueDays { get; set; }

        /// <summary>
        /// The date of which the invoice is due.
        /// </summary>
        [JsonProperty("dueDate")]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// The currency which the invoice was issued in.
        /// </summary>
        [JsonProperty("currency")]
        public CurrencyReference Currency { get; set; }

        /// <summary>
        /// The subtotal of the invoice before taxes. The subtotal must be a negative number to credit.
        /// </summary>
        [JsonProperty("subTotal")]
        public double? SubTotal { get; set; }

        /// <summary>
        /// The total of the invoice after taxes are applied. The total must be a negative number to credit.
        /// </summary>
        [JsonProperty("total")]
        public double? Total { get; set; }

        /// <summary>
        /// Indicates if the invoice is taxable or not.
        /// </summary>
        [JsonProperty("invoiceTaxableFlag")]
        public bool? InvoiceTaxableFlag { get; set; }

        /// <summary>
        /// The tax code applied to the invoice.
        /// </summary>
        [JsonProperty("taxCode")]
        public TaxCodeReference TaxCode { get; set; }

        /// <summary>
        /// This is a calculated flag that indicates if the invoice is taxed using avalara.
        /// </summary>
        [JsonProperty("avalaraTaxFlag")]
        public bool? AvalaraTaxFlag { get; set; }

        /// <summary>
        /// Indicates if the include taxable line items is checked.
        /// </summary>
        [JsonProperty("itemTaxableFlag")]
        public bool? ItemTaxableFlag { get; set; }

        /// <summary>
        /// The amount of invoice attributable to sales tax.
        /// </summary>
        [JsonProperty("salesTaxAmount")]
        public double? SalesTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the invoice is eligible for the state tax.
        /// </summary>
        [JsonProperty("stateTaxFlag")]
        public bool? StateTaxFlag { get; set; }

        /// <summary>
        /// The GL X reference of the tax code.
        /// </summary>
        [JsonProperty("stateTaxXref")]
        public string StateTaxXref { get; set; }

        /// <summary>
        /// The amount of the invoice attributable to state tax.
        /// </summary>
        [JsonProperty("stateTaxAmount")]
        public double? StateTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the invoice is eligible for the county tax.
        /// </summary>
        [JsonProperty("countyTaxFlag")]
        public bool? CountyTaxFlag { get; set; }

        /// <summary>
        /// The GL X reference of the tax code.
        /// </summary>
        [JsonProperty("countyTaxXref")]
        public string CountyTaxXref { get; set; }

        /// <summary>
        /// The amount of the invoice attributable to county tax.
        /// </summary>
        [JsonProperty("countyTaxAmount")]
        public double? CountyTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the invoice is eligible for the city tax.
        /// </summary>
        [JsonProperty("cityTaxFlag")]
        public bool? CityTaxFlag { get; set; }

        /// <summary>
        /// The GL X reference of the tax code.
        /// </summary>
        [JsonProperty("cityTaxXref")]
        public string CityTaxXref { get; set; }

        /// <summary>
        /// The amount of the invoice attributable to city tax.
        /// </summary>
        [JsonProperty("cityTaxAmount")]
        public double? CityTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the invoice is eligible for the country tax.
        /// </summary>
        [JsonProperty("countryTaxFlag")]
        public bool? CountryTaxFlag { get; set; }

        /// <summary>
        /// The GL X reference of the tax code.
        /// </summary>
        [JsonProperty("countryTaxXref")]
        public string CountryTaxXref { get; set; }

        /// <summary>
        /// The amount of the invoice attributable to country tax.
        /// </summary>
        [JsonProperty("countryTaxAmount")]
        public double? CountryTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the invoice is eligible for the composite tax.
        /// </summary>
        [JsonProperty("compositeTaxFlag")]
        public bool? CompositeTaxFlag { get; set; }

        /// <summary>
        /// The GL X reference of the tax code.
        /// </summary>
        [JsonProperty("compositeTaxXref")]
        public string CompositeTaxXref { get; set; }

        /// <summary>
        /// The amount of the invoice attributable to composite tax.
        /// </summary>
        [JsonProperty("compositeTaxAmount")]
        public double? CompositeTaxAmount { get; set; }

        /// <summary>
        /// Indicates if the invoice is eligible for the level six tax.
        /// </summary>
        [JsonProperty("levelSixTaxFlag")]
        public bool? LevelSixTaxFlag { get; set; }

        /// <summary>
        /// The GL X reference of the tax code.
        /// </summary>
        [JsonProperty("levelSixTaxXref")]
        public string LevelSixTaxXref { get; set; }

        /// <summary>
        /// The amount of the invoice attributable to level six tax.
        /// </summary>
        [JsonProperty("levelSixTaxAmount")]
        public double? LevelSixTaxAmount { get; set; }

        /// <summary>
        /// The member who created the invoice.
        /// </summary>
        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }
    }
}
