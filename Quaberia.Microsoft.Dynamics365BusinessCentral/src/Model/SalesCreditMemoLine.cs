/*
 * Adds an invoice discount allocation and a shipment date, read and written through
 * IsoDateConverter, to the shared sales document line.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class SalesCreditMemoLine : BaseSalesDocumentLine {
        [JsonProperty(PropertyName = "invoiceDiscountAllocation")]
        public decimal? InvoiceDiscountAllocation { get; set; }
        [JsonProperty(PropertyName = "shipmentDate")]
        [JsonConverter(typeof(Microsoft.Dynamics365BusinessCentral.ApiClient.IsoDateConverter))]
        public DateTime? ShipmentDate { get; set; }
    }
}
