/*
 * Shared base for the XML records: elements the serializer cannot map land in CustomFields, and
 * ERRORS is written only when it holds at least one entry.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    /// <summary>
    /// Base class for all visualsoft objects
    /// </summary>
    public abstract class BaseVisualsoftObject
    {
        public List<Error> ERRORS { get; set; }

        [XmlAnyElement]
        [XmlText]
        public System.Xml.XmlNode[] CustomFields { get; set; }

        public bool ShouldSerializeERRORS()
        {
            return ERRORS != null && ERRORS.Count > 0;
        }
    }

    [XmlType("ERROR")]
    public class Error
    {
        public string MESSAGE { get; set; }
    }
}
