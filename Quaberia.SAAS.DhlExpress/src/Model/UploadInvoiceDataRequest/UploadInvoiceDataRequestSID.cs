using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Variant of the upload body that carries the shipment tracking number in the payload itself.
    /// Its other fields match UploadInvoiceDataRequest, so changes to one must be made to both.
    /// PlannedShipDate is a plain string and is not validated here.
    /// </summary>
    public class UploadInvoiceDataRequestSID {
        /// <summary>
        /// Gets or Sets ShipmentTrackingNumber
        /// </summary>
        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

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
