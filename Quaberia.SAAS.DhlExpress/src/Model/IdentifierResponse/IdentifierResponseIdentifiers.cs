using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.IdentifierResponse {
    /// <summary>
    /// One group of returned identifiers, all sharing the type given by TypeCode. List may be null
    /// or empty when nothing was issued.
    /// </summary>
    public class IdentifierResponseIdentifiers {
        /// <summary>
        /// Type is the identifier type being returned
        /// </summary>
        /// <value>Type is the identifier type being returned</value>
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }

        /// <summary>
        /// Gets or Sets List
        /// </summary>
        [JsonProperty("list")]
        public List<string> List { get; set; }
    }
}
