/*
 * Maps a sales credit memo onto the shared sales document base. It adds credit memo and due dates
 * read through IsoDateConverter, tax and discount-before-tax flags, an invoice id and number, its
 * lines and an optional PDF document.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class SalesCreditMemo : BaseSalesDocument<SalesCreditMemoLine> {
        [JsonProperty(PropertyName = "creditMemoDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? CreditMemoDate { get; set; }
        [JsonProperty(PropertyName = "dueDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? DueDate { get; set; }
        [JsonProperty(PropertyName = "pricesIncludeTax")]
        public bool? PricesIncludeTax { get; set; }
        [JsonProperty(PropertyName = "discountAppliedBeforeTax")]
        public bool? DiscountAppliedBeforeTax { get; set; }
        [JsonProperty(PropertyName = "invoiceId")]
        public Guid? InvoiceId { get; set; }
        [JsonProperty(PropertyName = "invoiceNumber")]
        public string InvoiceNumber { get; set; }
        [JsonProperty(PropertyName = "salesCreditMemoLines")]
        public SalesCreditMemoLine[] SalesCreditMemoLines { get; set; }
        /// <summary>
        /// Lines reads and writes SalesCreditMemoLines itself, giving the base class the lines
        /// without a second JSON property. The ignore attributes keep it out of both JSON and XML
        /// output.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public override SalesCreditMemoLine[] Lines { get => SalesCreditMemoLines; set => SalesCreditMemoLines = value; }
        [JsonProperty(PropertyName = "pdfDocument")]
        public PdfDocument PdfDocument { get; set; }
    }
}
