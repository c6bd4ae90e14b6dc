using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Net and gross weights are set independently. Nothing here checks that gross is at least net.
    /// </summary>
    public class ExportDeclarationWeight {
        /// <summary>
        /// Gets or Sets NetValue
        /// </summary>
        [JsonProperty("netValue")]
        public decimal? NetValue { get; set; }

        /// <summary>
        /// Gets or Sets GrossValue
        /// </summary>
        [JsonProperty("grossValue")]
        public decimal? GrossValue { get; set; }
    }
}
