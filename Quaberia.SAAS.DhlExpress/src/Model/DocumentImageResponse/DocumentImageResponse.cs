/*
 * Maps a JSON body whose "documents" array Newtonsoft.Json reads into a list of
 * DocumentImageResponseDocuments; the list stays null when that key is absent.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.DocumentImageResponse {
    public class DocumentImageResponse {
        /// <summary>
        /// Gets or Sets Documents
        /// </summary>
        [JsonProperty("documents")]
        public List<DocumentImageResponseDocuments> Documents { get; set; }
    }
}
