/*
 * Describes an object schema as read from JSON, combining its labels, property definitions and
 * association definitions. Id, ObjectTypeId, Name and FullyQualifiedName each come from a separate
 * string key, and none is computed from another here.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// For more info see https://developers.hubspot.com/docs/api/crm/crm-custom-objects.
    /// </summary>
    public class Schema
    {
        /// <summary>
        /// Associations and Properties are null when their keys are absent, so check before
        /// iterating.
        /// </summary>
        [JsonProperty("associations")]
        public List<SchemaAssociationDefinition> Associations { get; set; }

        [JsonProperty("objectTypeId")]
        public string ObjectTypeId { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("fullyQualifiedName")]
        public string FullyQualifiedName { get; set; }

        [JsonProperty("labels")]
        public SchemaLabels Labels { get; set; }

        [JsonProperty("archived")]
        public bool? Archived { get; set; }

        [JsonProperty("createdAt")]
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Holds a property name as a string, and nothing here checks it against Properties.
        /// </summary>
        [JsonProperty("primaryDisplayProperty")]
        public string PrimaryDisplayProperty { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("properties")]
        public List<PropertyDefinition> Properties { get; set; }
    }
}
