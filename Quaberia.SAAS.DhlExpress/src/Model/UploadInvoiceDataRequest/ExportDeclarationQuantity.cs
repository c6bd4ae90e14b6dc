using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Value is an integer count, so fractional quantities cannot be expressed. UnitOfMeasurement
    /// is free text and is not checked against any list.
    /// </summary>
    public class ExportDeclarationQuantity {
        /// <summary>
        /// Gets or Sets UnitOfMeasurement
        /// </summary>
        [JsonProperty("unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty("value")]
        public int? Value { get; set; }
    }
}
