/*
 * Describes an association from one object type to another, both given as string type ids; unlike
 * AssociationDefinition, its Id is a string rather than a long TypeId.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// Association between two objects in HubSpot CRM.
    /// </summary>
    public class SchemaAssociationDefinition
    {
        /// <summary>
        /// CreatedAt and UpdatedAt stay null when the JSON omits them.
        /// </summary>
        [JsonProperty("createdAt")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("fromObjectTypeId")]
        public string FromObjectTypeId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("toObjectTypeId")]
        public string ToObjectTypeId { get; set; }

        [JsonProperty("updatedAt")]
        public DateTime? UpdatedAt { get; set; }
    }
}
