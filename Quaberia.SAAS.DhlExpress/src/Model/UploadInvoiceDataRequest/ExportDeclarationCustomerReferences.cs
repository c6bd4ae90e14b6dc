using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Line item level reference. TypeCode is not nullable, so an unset instance serializes the
    /// enum default, 0, rather than being omitted.
    /// </summary>
    public class ExportDeclarationCustomerReferences {
        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public LineItemReferenceTypeCodeEnum TypeCode { get; set; }

        /// <summary>
        /// The value related to the customer reference
        /// </summary>
        /// <value>The value related to the customer reference</value>
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
