/*
 * Carries the address used when creating a shipment. It has the same eight JSON-mapped string
 * fields as Address, plus ProvinceName and CountryName. It is a separate type, not a subclass, so
 * a change to one address shape does not carry over to the other. Every field is an unchecked
 * string that may be null.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class AddressCreateShipmentRequest
    {
        #region Properties
        
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }
        
        [JsonProperty("cityName")]
        public string CityName { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
        
        [JsonProperty("provinceCode")]
        public string ProvinceCode { get; set; }
        
        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }
        
        [JsonProperty("addressLine2")]
        public string AddressLine2 { get; set; }
        
        [JsonProperty("addressLine3")]
        public string AddressLine3 { get; set; }
        
        [JsonProperty("countyName")]
        public string CountyName { get; set; }
        
        [JsonProperty("provinceName")]
        public string ProvinceName { get; set; }
        
        [JsonProperty("countryName")]
        public string CountryName { get; set; }
        
        #endregion


        #region Constructors
        
        public AddressCreateShipmentRequest()
        {
        }
        
        #endregion
    }
}
