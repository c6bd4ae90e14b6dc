/*
 * Holds a state record read from JSON; an absent id stays null rather than becoming 0.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    public class State
    {
        [JsonProperty("id")]
        public int? Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("short_name")]
        public string ShortName { get; set; }
    }
}
