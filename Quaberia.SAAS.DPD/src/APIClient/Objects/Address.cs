/*
 * Carries a postal address in DPD's JSON field names; collection and delivery details of both
 * shipments and shipping networks embed it. All fields are plain strings with no checks, so null
 * or empty values are sent as given.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class Address
    {
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
        [JsonProperty("countryName")]
        public string CountryName { get; set; }
        [JsonProperty("county")]
        public string County { get; set; }
        [JsonProperty("locality")]
        public string Locality { get; set; }
        [JsonProperty("organisation")]
        public string Organisation { get; set; }
        [JsonProperty("postcode")]
        public string Postcode { get; set; }
        [JsonProperty("property")]
        public string Property { get; set; }
        [JsonProperty("street")]
        public string Street { get; set; }
        [JsonProperty("town")]
        public string Town { get; set; }
    }
}
