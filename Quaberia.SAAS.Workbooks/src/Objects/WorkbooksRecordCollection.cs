/*
 * Wraps a list of records as the Records element, writing each item directly as a Record element
 * with no extra wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    [XmlType("Records")]
    public class WorkbooksRecordCollection : BaseWorkbooksCollection
    {
        [XmlElement("Record")]
        public List<WorkbooksRecord> Records { get; set; } = new List<WorkbooksRecord>();
    }
}
