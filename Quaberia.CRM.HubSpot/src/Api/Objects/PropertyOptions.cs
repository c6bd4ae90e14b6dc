/*
 * Holds one option in a PropertyDefinition's list, where Value is always a string whatever the
 * property's type and Label is kept separately from it.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class PropertyOptions
    {
        [JsonProperty("hidden")]
        public bool? Hidden { get; set; }

        [JsonProperty("displayOrder")]
        public int? DisplayOrder { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
