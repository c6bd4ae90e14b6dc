/*
 * Gives the XML form of a lookup: endpoint, field and select as attributes, with the conditions
 * written inside a Fields element as Field items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    [XmlType("Lookup")]
    public class WorkbooksLookup
    {
        [XmlAttribute]
        public string Endpoint { get; set; }

        [XmlAttribute]
        public string Field { get; set; }

        [XmlAttribute]
        public string Select { get; set; }

        [XmlArray("Fields")]
        [XmlArrayItem("Field")]
        public List<WorkbooksLookupField> Fields { get; set; } = new List<WorkbooksLookupField>();

        public bool ShouldSerializeFields()
        {
            return Fields != null && Fields.Any();
        }

        /// <summary>
        /// Conditions are joined with " and "; for example, two give "Lookup to 'x' for 'y' with
        /// criteria, 'email Equals a and type Equals b'".
        /// </summary>
        public override string ToString()
        {
            return $"Lookup to '{Endpoint}' for '{Field}' with criteria, '{string.Join(" and ", Fields.Select(f => $"{f.Name} {f.OperatorString} {f.Value}"))}'";
        }
    }
}
