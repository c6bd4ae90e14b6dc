/*
 * Wraps the "documents" JSON array as a list of EPODResponseDocuments, each holding encoding
 * format, content and type code strings.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.EPODResponse {
    public class EPODResponse {
        /// <summary>
        /// Gets or Sets Documents
        /// </summary>
        [JsonProperty("documents")]
        public List<EPODResponseDocuments> Documents { get; set; }
    }
}
