using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentResponse {
    /// <summary>
    /// Address as echoed back in a create-shipment response. Every field is an optional string, and
    /// nothing here checks that one is present. AddressLine2 and AddressLine3 are often absent, so
    /// code that joins the lines must skip nulls. CountryCode and CountryName come as separate
    /// fields and are not checked against each other, and the same holds for ProvinceCode and
    /// ProvinceName.
    /// </summary>
    public class AddressCreateShipmentResponse {
        /// <summary>
        /// Gets or Sets PostalCode
        /// </summary>
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or Sets CityName
        /// </summary>
        [JsonProperty("cityName")]
        public string CityName { get; set; }

        /// <summary>
        /// Gets or Sets CountryCode
        /// </summary>
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or Sets ProvinceCode
        /// </summary>
        [JsonProperty("provinceCode")]
        public string ProvinceCode { get; set; }

        /// <summary>
        /// Gets or Sets AddressLine1
        /// </summary>
        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Gets or Sets AddressLine2
        /// </summary>
        [JsonProperty("addressLine2")]
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Gets or Sets AddressLine3
        /// </summary>
        [JsonProperty("addressLine3")]
        public string AddressLine3 { get; set; }

        /// <summary>
        /// Gets or Sets CityDistrictName
        /// </summary>
        [JsonProperty("cityDistrictName")]
        public string CityDistrictName { get; set; }

        /// <summary>
        /// Gets or Sets ProvinceName
        /// </summary>
        [JsonProperty("provinceName")]
        public string ProvinceName { get; set; }

        /// <summary>
        /// Gets or Sets CountryName
        /// </summary>
        [JsonProperty("countryName")]
        public string CountryName { get; set; }
    }
}
