/*
 * Describes a link from a record to another endpoint: the lookup conditions that find the related
 * record, plus nested relationships of the same shape. The settings therefore form a tree.
 * ToString gives a summary for the editor that changes with how many lookups are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbooks.Enums;

namespace Quaberia.SAAS.Workbooks.Objects
{
    [Serializable]
    public class RelationshipSetting
    {
        public QuaberiaObject Endpoint { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [DisplayName("Fields")]
        [TypeConverter(typeof(Quaberia.SAAS.Workbooks.TypeConverters.LookupFieldSettingListConverter))]
        public List<LookupFieldSetting> LookupFields { get; set; } = new List<LookupFieldSetting>();

        /// <summary>
        /// Each child is itself a RelationshipSetting, so nesting can go to any depth.
        /// </summary>
        [DisplayName("Relationships")]
        [TypeConverter(typeof(Quaberia.SAAS.Workbooks.TypeConverters.RelationshipSettingListConverter))]
        public List<RelationshipSetting> Relationships { get; set; } = new List<RelationshipSetting>();

        public override string ToString()
        {
            // Two or more lookups give the count form, such as "Relationship to 'x' with 3
            // lookups"; exactly one lookup uses the singular wording.
            if (!String.IsNullOrEmpty(Endpoint) && LookupFields != null && LookupFields.Any() && LookupFields.Count > 1)
            {
                return $"Relationship to '{Endpoint}' with {LookupFields.Count} lookups";
            }
            else if (!String.IsNullOrEmpty(Endpoint) && LookupFields != null && LookupFields.Any() && LookupFields.Count == 1)
            {
                return $"Relationship to '{Endpoint}' a lookup";
            }
            else if (!String.IsNullOrEmpty(Endpoint))
            {
                return $"Relationship to '{Endpoint}'";
            }
            else
            {
                return $"Relatonship";
            }
        }
    }
}
