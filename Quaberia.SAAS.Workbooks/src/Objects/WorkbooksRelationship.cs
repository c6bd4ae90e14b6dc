/*
 * A record that also holds a parent record; XmlIgnore keeps the parent out of XML.
 */
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class WorkbooksRelationship : WorkbooksRecord
    {
        [XmlIgnore]
        public WorkbooksRecord Parent { get; set; } = new WorkbooksRecord();
    }
}
