/*
 * Postal address record mapped to and from the API's lower-case JSON keys. It holds three
 * free-text address lines, town, county, postcode and country, along with a display name and a
 * reference string. It carries no logic, and every field is a plain string that stays null when
 * its key is absent from the JSON.
 */
using Newtonsoft.Json;
using Quaberia.SAAS.Quikflw.Interfaces;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class Address : QuikflwRecord
    {
        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("address3")]
        public string Address3 { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("town")]
        public string Town { get; set; }
    }
}
