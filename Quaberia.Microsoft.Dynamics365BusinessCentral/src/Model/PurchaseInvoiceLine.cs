/*
 * Adds purchase invoice fields to the shared document line: unit cost, invoice discount
 * allocation, and an expected receipt date that is read and written through IsoDateConverter.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PurchaseInvoiceLine : BaseDocumentLine {
        [JsonProperty(PropertyName = "unitCost")]
        public decimal? UnitCost { get; set; }
        [JsonProperty(PropertyName = "invoiceDiscountAllocation")]
        public decimal? InvoiceDiscountAllocation { get; set; }
        [JsonProperty(PropertyName = "expectedReceiptDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? ExpectedReceiptDate { get; set; }
    }
}
