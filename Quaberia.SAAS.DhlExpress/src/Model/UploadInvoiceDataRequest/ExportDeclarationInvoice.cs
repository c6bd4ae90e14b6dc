using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Invoice header of an export declaration. Date is a plain string and is sent unformatted, so
    /// the caller must supply the format the API expects.
    /// </summary>
    public class ExportDeclarationInvoice {
        /// <summary>
        /// Gets or Sets Function
        /// </summary>
        [JsonProperty("function")]
        public FunctionEnum? Function { get; set; }

        /// <summary>
        /// Gets or Sets Number
        /// </summary>
        [JsonProperty("number")]
        public string Number { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [JsonProperty("date")]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets CustomerReferences
        /// </summary>
        [JsonProperty("customerReferences")]
        [XmlArrayItem("CustomerReference")]
        public List<ExportDeclarationInvoiceCustomerReferences> CustomerReferences { get; set; }
    }
}
