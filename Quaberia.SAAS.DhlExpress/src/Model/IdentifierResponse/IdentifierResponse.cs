using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.IdentifierResponse {
    /// <summary>
    /// Identifier lookup response. Either list may be null when the API leaves it out, so check for
    /// null before iterating.
    /// </summary>
    public class IdentifierResponse {
        /// <summary>
        /// Gets or Sets Warnings
        /// </summary>
        [JsonProperty("warnings")]
        public List<string> Warnings { get; set; }

        /// <summary>
        /// Gets or Sets Identifiers
        /// </summary>
        [JsonProperty("identifiers")]
        public List<IdentifierResponseIdentifiers> Identifiers { get; set; }
    }
}
