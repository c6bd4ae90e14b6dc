/*
 * Receives the list of country records that DPD returns under "country".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class Countries
    {
        [JsonProperty("country")]
        public List<CountryInfo> DPDCountries { get; set; }
    }
}
