/*
 * Base for every record. It holds the JSON id, plus an ExternalId and an Errors list that are kept
 * out of the JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class QuikflwRecord
    {
        public QuikflwRecord()
        {
            Errors = new List<string>();
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonIgnore]
        public string ExternalId { get; set; }

        [JsonIgnore, XmlArrayItem("Error")]
        public List<string> Errors { get; set; }

        /// <summary>
        /// XmlSerializer calls this and leaves out the Errors element when the list is empty; it
        /// relies on the constructor having set Errors to a list.
        /// </summary>
        public bool ShouldSerializeErrors()
        {
            return Errors.Count > 0;
        }

    }
}
