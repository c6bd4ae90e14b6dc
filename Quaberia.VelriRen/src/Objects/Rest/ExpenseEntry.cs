/*
 * Models one expense entry as a plain data object that Newtonsoft.Json and XmlSerializer read and
 * write under the same lower camel case names, given by a JSON attribute and a matching XML
 * attribute on each property. Related records such as the report, company, member and invoice are
 * held as reference objects rather than full records. Every value-type field is nullable, so each
 * can stay null when unset.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// The RestApiResource attribute binds this class to the '/expense/entries' path string.
    /// </summary>
    [RestApiResource("/expense/entries")]
    public class ExpenseEntry : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
    {
        [JsonProperty("expenseReport")]
        [XmlElement("expenseReport")]
        public ExpenseReportReference ExpenseReport { get; set; }
        [JsonProperty("company")]
        [XmlElement("company")]
        public CompanyReference Company { get; set; }
        /// <summary>
        /// ChargeToId and ChargeToType are plain values rather than a reference object, unlike the
        /// other related records here.
        /// </summary>
        [JsonProperty("chargeToId")]
        [XmlElement("chargeToId")]
        public int? ChargeToId { get; set; }
        [JsonProperty("chargeToType")]
        [XmlElement("chargeToType")]
        public string ChargeToType { get; set; }
        [JsonProperty("type")]
        [XmlElement("type")]
        public BaseReference Type { get; set; }
        [JsonProperty("member")]
        [XmlElement("member")]
        public MemberReference Member { get; set; }
        [JsonProperty("paymentMethod")]
        [XmlElement("paymentMethod")]
        public BaseReference PaymentMethod { get; set; }
        [JsonProperty("classification")]
        [XmlElement("classification")]
        public ClassificationReference Classification { get; set; }
        /// <summary>
        /// Amount, InvoiceAmount and BillAmount are separate nullable doubles; nothing here derives
        /// one from another, so each must be set on its own.
        /// </summary>
        [JsonProperty("amount")]
        [XmlElement("amount")]
        public double? Amount { get; set; }
        [JsonProperty("billableOption")]
        [XmlElement("billableOption")]
        public string BillableOption { get; set; }
        [JsonProperty("date")]
        [XmlElement("date")]
        public DateTime? Date { get; set; }
        [JsonProperty("locationId")]
        [XmlElement("locationId")]
        public int? LocationId { get; set; }
        [JsonProperty("businessUnitId")]
        [XmlElement("businessUnitId")]
        public int? BusinessUnitId { get; set; }
        [JsonProperty("notes")]
        [XmlElement("notes")]
        public string Notes { get; set; }
        [JsonProperty("agreement")]
        [XmlElement("agreement")]
        public AgreementReference Agreement { get; set; }
        [JsonProperty("invoiceAmount")]
        [XmlElement("invoiceAmount")]
        public double? InvoiceAmount { get; set; }
        [JsonProperty("mobileGuid")]
        [XmlElement("mobileGuid")]
        public Guid? MobileGuid { get; set; }
        /// <summary>
        /// In XML the taxes sit inside a &lt;taxes&gt; wrapper with one &lt;expenseTax&gt; element
        /// per item, while JSON uses a plain 'taxes' array.
        /// </summary>
        [JsonProperty("taxes")]
        [XmlArray("taxes")]
        [XmlArrayItem("expenseTax")]
        public ExpenseTax[] Taxes { get; set; }
        [JsonProperty("invoice")]
        [XmlElement("invoice")]
        public InvoiceReference Invoice { get; set; }
        [JsonProperty("currency")]
        [XmlElement("currency")]
        public CurrencyReference Currency { get; set; }
        [JsonProperty("status")]
        [XmlElement("status")]
        public string Status { get; set; }
        [JsonProperty("billAmount")]
        [XmlElement("billAmount")]
        public double? BillAmount { get; set; }
        /// <summary>
        /// The attributes fix this list's wire names whatever the property is called: a
        /// 'customFields' JSON array, and in XML a &lt;customFields&gt; wrapper of
        /// &lt;customField&gt; items.
        /// </summary>
        [JsonProperty("customFields")]
        [XmlArray("customFields")]
        [XmlArrayItem("customField")]
        public List<CustomFieldValue> customFields { get; set; }
    }
}
