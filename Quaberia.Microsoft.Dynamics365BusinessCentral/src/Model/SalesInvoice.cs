/*
 * Maps a sales invoice onto the shared sales document base. It adds invoice and due dates through
 * IsoDateConverter, a customer purchase order reference and a flat ship-to address. It also adds
 * an order id and number, tax and discount-before-tax flags, the remaining amount, its lines and
 * an optional PDF document. Lines arrive under salesInvoiceLines and reach the base class through
 * the Lines override.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class SalesInvoice : BaseSalesDocument<SalesInvoiceLine> {
        [JsonProperty(PropertyName = "invoiceDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? InvoiceDate { get; set; }
        [JsonProperty(PropertyName = "dueDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? DueDate { get; set; }
        [JsonProperty(PropertyName = "customerPurchaseOrderReference")]
        public string CustomerPurchaseOrderReference { get; set; }
        /// <summary>
        /// Ship-to address kept as flat strings, with no nested address object, matching the layout
        /// used on PurchaseReceipt.
        /// </summary>
        [JsonProperty(PropertyName = "shipToName")]
        public string ShipToName { get; set; }
        [JsonProperty(PropertyName = "shipToContact")]
        public string ShipToContact { get; set; }
        [JsonProperty(PropertyName = "shipToAddressLine1")]
        public string ShipToAddressLine1 { get; set; }
        [JsonProperty(PropertyName = "shipToAddressLine2")]
        public string ShipToAddressLine2 { get; set; }
        [JsonProperty(PropertyName = "shipToCity")]
        public string ShipToCity { get; set; }
        [JsonProperty(PropertyName = "shipToCountry")]
        public string ShipToCountry { get; set; }
        [JsonProperty(PropertyName = "shipToState")]
        public string ShipToState { get; set; }
        [JsonProperty(PropertyName = "shipToPostCode")]
        public string ShipToPostCode { get; set; }
        [JsonProperty(PropertyName = "orderId")]
        public Guid? OrderId { get; set; }
        [JsonProperty(PropertyName = "orderNumber")]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Order is marked JsonIgnore, so it is never filled from the response nor sent back. Only
        /// OrderId and OrderNumber come from JSON, and Order stays null until code assigns it.
        /// </summary>
        [JsonIgnore]
        public SalesOrder Order { get; set; }
        [JsonProperty(PropertyName = "pricesIncludeTax")]
        public bool? PricesIncludeTax { get; set; }
        [JsonProperty(PropertyName = "remainingAmount")]
        public decimal? RemainingAmount { get; set; }
        [JsonProperty(PropertyName = "discountAppliedBeforeTax")]
        public bool? DiscountAppliedBeforeTax { get; set; }
        [JsonProperty(PropertyName = "salesInvoiceLines")]
        public SalesInvoiceLine[] SalesInvoiceLines { get; set; }
        /// <summary>
        /// Getting or setting Lines touches SalesInvoiceLines directly, so both names always see
        /// one array. The ignore attributes keep the alias out of serialized output.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public override SalesInvoiceLine[] Lines { get => SalesInvoiceLines; set => SalesInvoiceLines = value; }
        [JsonProperty(PropertyName = "pdfDocument")]
        public PdfDocument PdfDocument { get; set; }
    }
}
