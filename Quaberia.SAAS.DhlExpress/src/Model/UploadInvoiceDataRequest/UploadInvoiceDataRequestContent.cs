using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// ExportDeclarations maps to the singular JSON name "exportDeclaration" even though it holds a
    /// list. Currency is a plain string.
    /// </summary>
    public class UploadInvoiceDataRequestContent {
        /// <summary>
        /// Gets or Sets UnitOfMeasurement
        /// </summary>
        [JsonProperty("unitOfMeasurement")]
        public UnitOfMeasurementEnum? UnitOfMeasurement { get; set; }

        /// <summary>
        /// Gets or Sets ExportDeclaration
        /// </summary>
        [JsonProperty("exportDeclaration")]
        public List<ExportDeclaration> ExportDeclarations { get; set; }

        /// <summary>
        /// Gets or Sets Currency
        /// </summary>
        [JsonProperty("currency")]
        public string Currency { get; set; }
    }
}
