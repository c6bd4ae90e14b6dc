using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.AddressValidateResponse {
    /// <summary>
    /// One candidate address. CountyName holds the district name the summary describes, despite the
    /// county wording of the JSON field.
    /// </summary>
    public class AddressValidateResponseAddress {
        /// <summary>
        /// Gets or Sets CountryCode
        /// </summary>
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or Sets PostalCode
        /// </summary>
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        /// <summary>
        /// City Name
        /// </summary>
        /// <value>City Name</value>
        [JsonProperty("cityName")]
        public string CityName { get; set; }

        /// <summary>
        /// Name of the district within a country
        /// </summary>
        /// <value>Name of the district within a country</value>
        [JsonProperty("countyName")]
        public string CountyName { get; set; }

        /// <summary>
        /// Gets or Sets ServiceArea
        /// </summary>
        [JsonProperty("serviceArea")]
        public AddressValidateResponseServiceArea ServiceArea { get; set; }
    }
}
