using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.EPODResponse {
    /// <summary>
    /// One returned document. Content is a string whose encoding is named by EncodingFormat, and it
    /// is not decoded here.
    /// </summary>
    public class EPODResponseDocuments {
        /// <summary>
        /// Gets or Sets EncodingFormat
        /// </summary>
        [JsonProperty("encodingFormat")]
        public string EncodingFormat { get; set; }

        /// <summary>
        /// Gets or Sets Content
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        /// <summary>
        /// Gets or Sets TypeCode
        /// </summary>
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }
    }
}
