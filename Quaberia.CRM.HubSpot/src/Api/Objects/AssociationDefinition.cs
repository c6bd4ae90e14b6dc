using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// Describes one association type as returned by the service.
    /// </summary>
    public class AssociationDefinition
    {
        /// <summary>
        /// Nullable, so a missing type id is kept distinct from zero.
        /// </summary>
        [JsonProperty("typeId")]
        public long? TypeId { get; set; }

        /// <summary>
        /// This will also be its name if a user defined association.
        /// </summary>
        [JsonProperty("label")]
        public string Label { get; set; }

        /// <summary>
        /// Category is HUBSPOT_DEFINED or USER_DEFINED.
        /// </summary>
        [JsonProperty("category")]
        public string Category { get; set; }
    }
}
