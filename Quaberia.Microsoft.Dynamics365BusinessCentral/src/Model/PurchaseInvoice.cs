/*
 * Maps a purchase invoice onto the shared purchase document base, adding its own dates, vendor
 * invoice number, order link, lines and an optional PDF document. The lines arrive under
 * purchaseInvoiceLines. The Lines override exposes them to the base class by reading and writing
 * that same array.
 */
using System;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PurchaseInvoice : BasePurchaseDocument<PurchaseInvoiceLine> {
        [JsonProperty(PropertyName = "invoiceDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? InvoiceDate { get; set; }
        [JsonProperty(PropertyName = "dueDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? DueDate { get; set; }
        [JsonProperty(PropertyName = "vendorInvoiceNumber")]
        public string VendorInvoiceNumber { get; set; }
        [JsonProperty(PropertyName = "payToContact")]
        public string PayToContact { get; set; }
        [JsonProperty(PropertyName = "orderId")]
        public Guid? OrderId { get; set; }
        [JsonProperty(PropertyName = "orderNumber")]
        public string OrderNumber { get; set; }
        [JsonProperty(PropertyName = "purchaseInvoiceLines")]
        public PurchaseInvoiceLine[] PurchaseInvoiceLines { get; set; }
        /// <summary>
        /// JsonIgnore and XmlIgnore stop the alias from being serialized a second time beside
        /// purchaseInvoiceLines. Setting Lines replaces PurchaseInvoiceLines itself.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public override PurchaseInvoiceLine[] Lines { get => PurchaseInvoiceLines; set => PurchaseInvoiceLines = value; }
        [JsonProperty(PropertyName = "pdfDocument")]
        public PdfDocument PdfDocument { get; set; }

        #region Objects Methods

        public override string GetFriendlyIdentifier() {
            // Number wins over VendorInvoiceNumber, and empty strings count as missing. So an
            // invoice with Number "" and VendorInvoiceNumber "V-1" is labelled by the vendor
            // invoice number.
            if(!string.IsNullOrEmpty(Number))
                return $"{GetType().GetFriendlyName()} with Number '{Number}'";
            else if(!string.IsNullOrEmpty(VendorInvoiceNumber))
                return $"{GetType().GetFriendlyName()} with VendorInvoiceNumber '{VendorInvoiceNumber}'";
            else
                return base.GetFriendlyIdentifier();
        }

        #endregion
    }
}
