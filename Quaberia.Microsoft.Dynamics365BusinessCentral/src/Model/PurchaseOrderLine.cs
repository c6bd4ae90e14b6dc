/*
 * Adds purchase order costs and quantities to the shared document line. It keeps four separate
 * quantities: receivedQuantity, invoicedQuantity, receiveQuantity and invoiceQuantity. All are
 * nullable decimals, so a field missing from the payload stays null instead of reading as zero.
 * ExpectedReceiptDate goes through IsoDateConverter.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PurchaseOrderLine : BaseDocumentLine {
        [JsonProperty(PropertyName = "directUnitCost")]
        public decimal? DirectUnitCost { get; set; }
        [JsonProperty(PropertyName = "invoiceDiscountAllocation")]
        public decimal? InvoiceDiscountAllocation { get; set; }
        [JsonProperty(PropertyName = "expectedReceiptDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? ExpectedReceiptDate { get; set; }
        [JsonProperty(PropertyName = "receivedQuantity")]
        public decimal? ReceivedQuantity { get; set; }
        [JsonProperty(PropertyName = "invoicedQuantity")]
        public decimal? InvoicedQuantity { get; set; }
        [JsonProperty(PropertyName = "invoiceQuantity")]
        public decimal? InvoiceQuantity { get; set; }
        [JsonProperty(PropertyName = "receiveQuantity")]
        public decimal? ReceiveQuantity { get; set; }
    }
}
