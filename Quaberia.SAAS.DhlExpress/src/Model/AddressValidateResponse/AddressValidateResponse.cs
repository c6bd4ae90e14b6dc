using System.Xml.Serialization;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.AddressValidateResponse {
    /// <summary>
    /// Address validation response. Address is a list, so a single query can return several
    /// candidate matches, or none.
    /// </summary>
    public class AddressValidateResponse {
        /// <summary>
        /// Gets or Sets Warnings
        /// </summary>
        [JsonProperty("warnings")]
        public List<string> Warnings { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [JsonProperty("address")]
        public List<AddressValidateResponseAddress> Address { get; set; }
    }
}
