/*
 * Wraps one country record under "country", starting as an empty CountryInfo.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class Country
    {
        [JsonProperty("country")]
        public CountryInfo DPDCountry { get; set; } = new CountryInfo();
    }
}
