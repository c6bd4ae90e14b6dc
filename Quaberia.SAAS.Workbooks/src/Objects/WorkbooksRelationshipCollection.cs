/*
 * Holds relationships written inline as Relationship elements, and ShouldSerializeRelationships
 * leaves the list out of the XML when it is null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class WorkbooksRelationshipCollection : BaseWorkbooksCollection
    {
        public bool ShouldSerializeRelationships()
        {
            return Relationships != null && Relationships.Any();
        }

        [XmlElement("Relationship")]
        public List<WorkbooksRelationship> Relationships { get; set; } = new List<WorkbooksRelationship>();
    }
}
