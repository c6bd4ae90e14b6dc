using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    /// <summary>
    /// TypeCode is a non-nullable enum, so a new instance sends its default value of 0 unless
    /// TypeCode is set.
    /// </summary>
    public class ExportDeclarationAdditionalCharges {
        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public ChargeTypeCodeEnum TypeCode { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty("value")]
        public decimal? Value { get; set; }
    }
}
