/*
 * Holds a time zone record from JSON. Code that imports both System and this namespace must
 * qualify the TimeZone name.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    public class TimeZone
    {
        [JsonProperty("id")]
        public int? Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("standard_name")]
        public string StandardName { get; set; }

        [JsonProperty("symbol")]
        public string Symbol { get; set; }
    }
}
