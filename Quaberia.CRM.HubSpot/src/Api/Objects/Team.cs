/*
 * Holds one team entry from an Owner's team list, with a nullable id and primary flag.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class Team
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("primary")]
        public bool? Primary { get; set; }
    }
}
