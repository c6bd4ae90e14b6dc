/*
 * Holds one remark string under the JSON key "value"; ExportDeclaration keeps these in its Remarks
 * list.
 */
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.UploadInvoiceDataRequest {
    public class ExportDeclarationRemarks {
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
