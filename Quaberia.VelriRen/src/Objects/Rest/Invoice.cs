/*
 * Carries an invoice to and from the finance/invoices resource as a flat set of nullable
 * properties whose names are also the JSON keys, so Json.NET maps them by name without attributes.
 * Related records such as companies, sites, billing terms, tax code and currency travel as
 * reference objects, and every money field is a nullable decimal. Two members are kept out of
 * JSON: agreement, for the reason in its note, and invoiceItems, which is shaped only for XML
 * output.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    [RestApiResource("finance/invoices")]
    public class Invoice : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
    {
        public string invoiceNumber { get; set; }
        public string type { get; set; }
        public BillingStatusReference status { get; set; }
        public CompanyReference company { get; set; }
        /// <summary>
        /// Bill-to and ship-to are separate references from company, so an invoice can name a
        /// different company for each role.
        /// </summary>
        public CompanyReference billToCompany { get; set; }
        public CompanyReference shipToCompany { get; set; }
        /// <summary>
        /// applyToType and applyToId form a pair: the id is read together with the type string that
        /// says what kind of record it points to.
        /// </summary>
        public string applyToType { get; set; }
        public int? applyToId { get; set; }

        /// <summary>
        /// Warning: This property was purposely ignored in the JSON serializer in order to mimic legacy behavior. We discovered that sending the agreement in the POST caused the agreement to be changed.
        /// If you need to assign an agreement to the invoice, use InvoiceAgreementLink.
        /// </summary>
        [JsonIgnore]
        public AgreementReference agreement { get; set; }
        public ProjectReference project { get; set; }
        public string attention { get; set; }
        public SiteReference billingSite { get; set; }
        public SiteReference shippingSite { get; set; }
        public BillingTermsReference billingTerms { get; set; }
        public string reference { get; set; }
        public string customerPO { get; set; }
        public int? templateSetupId { get; set; }
        public int? emailTemplateId { get; set; }
        public bool? addToBatchEmailList { get; set; }
        public DateTime? date { get; set; }
        public bool? restrictDownpaymentFlag { get; set; }
        /// <summary>
        /// Location and territory each appear twice, as a bare id and as a SystemLocationReference,
        /// while department has only the id.
        /// </summary>
        public int? locationId { get; set; }
        public SystemLocationReference location { get; set; }
        public int?    departmentId { get; set; }
        public int? territoryId { get; set; }
        public SystemLocationReference territory { get; set; }
        public string topComment { get; set; }
        public string bottomComment { get; set; }
        public bool? taxableFlag { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public string internalNotes { get; set; }
        public bool? downpaymentPreviouslyTaxedFlag { get; set; }
        /// <summary>
        /// These totals are nullable, so a total the caller never sets stays null instead of
        /// becoming zero.
        /// </summary>
        public decimal? serviceTotal { get; set; }
        public CurrencyReference currency { get; set; }
        public DateTime? dueDate { get; set; }
        public decimal? expenseTotal { get; set; }
        public decimal? productTotal { get; set; }
        public decimal? previousProgressApplied { get; set; }
        public decimal? serviceAdjustmentAmount { get; set; }
        public decimal? agreementAmount { get; set; }
        public decimal? downpaymentApplied { get; set; }
        public decimal? subtotal { get; set; }
        public decimal? total { get; set; }
        public decimal?  remainingDownpayment { get; set; }
        public decimal? salesTax { get; set; }
        public string adjustmentReason { get; set; }
        public string adjustedBy { get; set; }
        public decimal? payments { get; set; }
        public decimal? credits { get; set; }
        public decimal? balance { get; set; }
        public bool? specialInvoiceFlag { get; set; }
        public List<CustomFieldValue> customFields { get; set; }
        /// <summary>
        /// JsonIgnore keeps the items out of JSON entirely, while XmlArrayItem writes each Product
        /// in the list as an invoiceItem element when the invoice is serialized to XML.
        /// </summary>
        [JsonIgnore, XmlArrayItem("invoiceItem")]
        public List<Product> invoiceItems { get; set; }
    }
}
