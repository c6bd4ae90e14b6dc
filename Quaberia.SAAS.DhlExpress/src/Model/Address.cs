/*
 * Carries a postal address as a plain JSON data object, with each property mapped through its
 * JsonProperty attribute to a camel-case field, such as CityName to cityName. All members are
 * strings, and nothing here checks formats or required fields, so any of them may be null or
 * empty.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class Address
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
        
        #endregion


        #region Constructors
        
        public Address()
        {
        }
        
        #endregion
    }
}
