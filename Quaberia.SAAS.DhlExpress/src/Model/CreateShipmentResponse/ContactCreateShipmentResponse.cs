using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse {
    /// <summary>
    /// Contact names as echoed back. Either field may be null.
    /// </summary>
    public class ContactCreateShipmentResponse {
        /// <summary>
        /// Gets or Sets CompanyName
        /// </summary>
        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or Sets FullName
        /// </summary>
        [JsonProperty("fullName")]
        public string FullName { get; set; }
    }
}
