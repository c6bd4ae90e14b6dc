/*
 * Settings for lookups: the main lookup, related-object lookups, the relationship field names and
 * the fields to exclude. Each list entry is serialized under the element name given by
 * XmlArrayItem.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.ERP.SageIntacct.Model
{
    [Serializable]
    public class QuaberiaSageIntacctLookupSettings
    {
        public QuaberiaSageIntacctLookup Lookup { get; set; } = new QuaberiaSageIntacctLookup();

        [XmlArrayItem("RelationshipLookup")]
        public List<QuaberiaSageIntacctRelationshipLookup> RelationshipLookups { get; set; } = new List<QuaberiaSageIntacctRelationshipLookup>();

        [XmlArrayItem("Field")]
        public List<string> RelationshipFields { get; set; } = new List<string>();

        [XmlArrayItem("Field")]
        public List<string> FieldsToExclude { get; set; } = new List<string>();

        /// <summary>
        /// Counts only RelationshipFields: 0 gives "No relationship fields configured.", 1 gives
        /// the singular message, and 3 gives "3 relationship fields configured."
        /// </summary>
        public override string ToString()
        {
            if (RelationshipFields.Count == 0)
                return "No relationship fields configured.";
            if (RelationshipFields.Count == 1)
                return "1 relationship field configured.";

            return $"{RelationshipFields.Count} relationship fields configured.";
        }
    }
}
