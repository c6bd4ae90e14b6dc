/*
 * Holds the singular and plural display labels of a Schema as plain strings.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class SchemaLabels
    {
        [JsonProperty("plural")]
        public string Plural { get; set; }

        [JsonProperty("singular")]
        public string Singular { get; set; }
    }
}
