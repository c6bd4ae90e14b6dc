/*
 * Holds four nullable flags from a property's "modificationMetadata" object, where null means the
 * key was absent, which is distinct from false.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class PropertyModificationMetadata
    {
        [JsonProperty("readOnlyOptions")]
        public bool? ReadOnlyOptions { get; set; }

        [JsonProperty("readOnlyValue")]
        public bool? ReadOnlyValue { get; set; }

        [JsonProperty("readOnlyDefinition")]
        public bool? ReadOnlyDefinition { get; set; }

        [JsonProperty("archivable")]
        public bool? Archivable { get; set; }
    }
}
