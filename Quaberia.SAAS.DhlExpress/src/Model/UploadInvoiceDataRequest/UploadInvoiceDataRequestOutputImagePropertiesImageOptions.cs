using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// One output image option. TypeCode is a non-nullable enum whose only member is 1, so an
    /// instance created without setting it carries 0, a value outside the defined range.
    /// IsRequested is nullable, so leaving it null differs from sending false.
    /// </summary>
    public class UploadInvoiceDataRequestOutputImagePropertiesImageOptions {
        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public UploadInvoiceDataRequestOutputImagePropertiesImageOptionsTypeCodeEnum TypeCode { get; set; }

        /// <summary>
        /// Template names within the invoice document.
        /// </summary>
        /// <value>Template names within the invoice document.</value>
        [JsonProperty("templateName")]
        public string TemplateName { get; set; }

        /// <summary>
        /// Defines if the field is requested or not.
        /// </summary>
        /// <value>Defines if the field is requested or not.</value>
        [JsonProperty("isRequested")]
        public bool? IsRequested { get; set; }

        
        /// <summary>
        /// Enum TypeCode
        /// </summary>
        public enum UploadInvoiceDataRequestOutputImagePropertiesImageOptionsTypeCodeEnum : int
        {
            /// <summary>
            /// Enum InvoiceEnum for invoice
            /// </summary>
            invoice = 1
        }

    }
}
