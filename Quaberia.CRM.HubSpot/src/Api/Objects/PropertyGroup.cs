/*
 * Maps a property group's name, label, display order and archived flag, each null when absent from
 * the JSON.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class PropertyGroup
    {
        [JsonProperty("archived")]
        public bool? Archived { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("displayOrder")]
        public int? DisplayOrder { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }
    }
}
