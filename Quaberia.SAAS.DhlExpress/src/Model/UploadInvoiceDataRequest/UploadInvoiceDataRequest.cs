using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Body of the invoice data upload. PlannedShipDate is a string and is sent unformatted, so the
    /// caller must supply the format given in its summary; no date type or validation applies here.
    /// It has the same shape as the SID variant apart from the tracking number field.
    /// </summary>
    public class UploadInvoiceDataRequest {
        /// <summary>
        /// The day the shipment will be handed over to DHL. The day cannot be in the past. Expected format: &#x60;YYYY-MM-DD&#x60;.
        /// </summary>
        /// <value>The day the shipment will be handed over to DHL. The day cannot be in the past. Expected format: &#x60;YYYY-MM-DD&#x60;.</value>
        [JsonProperty("plannedShipDate")]
        public string PlannedShipDate { get; set; }

        /// <summary>
        /// Gets or Sets Accounts
        /// </summary>
        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        /// <summary>
        /// Gets or Sets Content
        /// </summary>
        [JsonProperty("content")]
        public UploadInvoiceDataRequestContent Content { get; set; }

        /// <summary>
        /// Gets or Sets OutputImageProperties
        /// </summary>
        [JsonProperty("outputImageProperties")]
        public UploadInvoiceDataRequestOutputImageProperties OutputImageProperties { get; set; }

        /// <summary>
        /// Gets or Sets CustomerDetails
        /// </summary>
        [JsonProperty("customerDetails")]
        public UploadInvoiceDataRequestCustomerDetails CustomerDetails { get; set; }
    }
}
