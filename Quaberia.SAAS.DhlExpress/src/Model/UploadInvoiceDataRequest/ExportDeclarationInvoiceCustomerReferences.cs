using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// Invoice level reference, with an enum type distinct from the line item one. TypeCode is not
    /// nullable, so it defaults to 0 when left unset.
    /// </summary>
    public class ExportDeclarationInvoiceCustomerReferences {
        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public InvoiceReferenceTypeCodeEnum TypeCode { get; set; }

        /// <summary>
        /// The value related to the customer reference
        /// </summary>
        /// <value>The value related to the customer reference</value>
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
