/*
 * Models a named field with a text value, which can also hold one nested collection of fields or
 * several such collections, laid out for XmlSerializer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class WorkbooksField
    {
        public List<WorkbooksFieldCollection> FieldsCollection { get; set; } = new List<WorkbooksFieldCollection>();

        public WorkbooksFieldCollection Fields { get; set; } = new WorkbooksFieldCollection();

        public WorkbooksField()
        {
        }

        public WorkbooksField(string name)
        {
            Name = name;
        }

        public WorkbooksField(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// XmlSerializer calls these methods by name. A list holding only empty collections counts
        /// as empty, so FieldsCollection is written only when at least one inner collection has a
        /// field.
        /// </summary>
        public bool ShouldSerializeFieldsCollection()
        {
            if (FieldsCollection != null)
            {
                return FieldsCollection.Any(f => f.Any());
            }
            else
            {
                return false;
            }
        }

        public bool ShouldSerializeFields()
        {
            return Fields != null && Fields.Any();
        }
    }
}
