using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Local record that ties uploaded invoice data to the API response. It has no JsonProperty
    /// names. InternalId returns the tracking number, so it is null until that number is set.
    /// </summary>
    public class Invoice : BaseDhlExpressObject {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public override string InternalId => ShipmentTrackingNumber;
        /// <summary>
        /// Gets or Sets ShipmentTrackingNumber
        /// </summary>
        public string ShipmentTrackingNumber { get; set; }
        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        public UploadInvoiceDataRequest InvoiceData { get; set; }
        /// <summary>
        /// Gets or Sets DHL response.
        /// </summary>
        /// <value>The response.</value>
        public UploadInvoiceDataResponse Response { get; set; }
    }
}
