/*
 * Describes one CRM property definition as read from JSON, including its display settings, its
 * option list and the flags held in PropertyModificationMetadata. Every field is either nullable
 * or a reference type, so any key missing from the JSON stays null and callers must check before
 * use. Schema holds a list of these per object type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// For more info see https://developers.hubspot.com/docs/api/crm/properties.
    /// </summary>
    public class PropertyDefinition
    {
        /// <summary>
        /// User ids here are strings, unlike the long ids on Owner, so comparing them needs a
        /// conversion.
        /// </summary>
        [JsonProperty("createdUserId")]
        public string CreatedUserId { get; set; }

        [JsonProperty("hidden")]
        public bool? Hidden { get; set; }

        [JsonProperty("modificationMetadata")]
        public PropertyModificationMetadata ModificationMetadata { get; set; }

        [JsonProperty("displayOrder")]
        public int? DisplayOrder { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("showCurrencySymbol")]
        public bool? ShowCurrencySymbol { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        /// <summary>
        /// Type and FieldType come from separate keys and are both kept as raw strings with no enum
        /// check.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("hubspotDefined")]
        public bool? HubspotDefined { get; set; }

        [JsonProperty("formField")]
        public bool? FormField { get; set; }

        [JsonProperty("createdAt")]
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// ArchivedAt and Archived are read from separate keys, and this class does not keep them
        /// consistent.
        /// </summary>
        [JsonProperty("archivedAt")]
        public DateTime? ArchivedAt { get; set; }

        [JsonProperty("archived")]
        public bool? Archived { get; set; }

        [JsonProperty("groupName")]
        public string GroupName { get; set; }

        [JsonProperty("referencedObjectType")]
        public string ReferencedObjectType { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Null, not an empty list, when the JSON has no "options" key.
        /// </summary>
        [JsonProperty("options")]
        public List<PropertyOptions> Options { get; set; }

        [JsonProperty("calculationFormula")]
        public string CalculationFormula { get; set; }

        [JsonProperty("hasUniqueValue")]
        public bool? HasUniqueValue { get; set; }

        [JsonProperty("fieldType")]
        public string FieldType { get; set; }

        [JsonProperty("updatedUserId")]
        public string UpdatedUserId { get; set; }

        [JsonProperty("calculated")]
        public bool? Calculated { get; set; }

        [JsonProperty("externalOptions")]
        public bool? ExternalOptions { get; set; }

        [JsonProperty("updatedAt")]
        public DateTime? UpdatedAt { get; set; }
    }
}
