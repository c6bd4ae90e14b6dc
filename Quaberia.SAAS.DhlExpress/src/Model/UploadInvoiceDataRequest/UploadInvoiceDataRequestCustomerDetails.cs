using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Party blocks of the invoice. The five party types are structurally identical but separate,
    /// so a field added to one has to be added to each of the others.
    /// </summary>
    public class UploadInvoiceDataRequestCustomerDetails {
        /// <summary>
        /// Gets or Sets SellerDetails
        /// </summary>
        [JsonProperty("sellerDetails")]
        public UploadInvoiceDataRequestCustomerDetailsSellerDetails SellerDetails { get; set; }

        /// <summary>
        /// Gets or Sets BuyerDetails
        /// </summary>
        [JsonProperty("buyerDetails")]
        public UploadInvoiceDataRequestCustomerDetailsBuyerDetails BuyerDetails { get; set; }

        /// <summary>
        /// Gets or Sets ImporterDetails
        /// </summary>
        [JsonProperty("importerDetails")]
        public UploadInvoiceDataRequestCustomerDetailsImporterDetails ImporterDetails { get; set; }

        /// <summary>
        /// Gets or Sets ExporterDetails
        /// </summary>
        [JsonProperty("exporterDetails")]
        public UploadInvoiceDataRequestCustomerDetailsExporterDetails ExporterDetails { get; set; }

        /// <summary>
        /// Gets or Sets UltimateConsigneeDetails
        /// </summary>
        [JsonProperty("ultimateConsigneeDetails")]
        public UploadInvoiceDataRequestCustomerDetailsUltimateConsigneeDetails UltimateConsigneeDetails { get; set; }
    }
}
