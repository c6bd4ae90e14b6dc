using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.AddressValidateResponse {
    /// <summary>
    /// Service area of a candidate address. GMTOffset keeps its uppercase JSON name and is a
    /// string, not parsed into a time offset.
    /// </summary>
    public class AddressValidateResponseServiceArea {
        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets GMTOffset
        /// </summary>
        [JsonProperty("GMTOffset")]
        public string GMTOffset { get; set; }
    }
}
