/*
 * Carries a single error message, serialized as an XML attribute.
 */
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class Error
    {
        [XmlAttribute]
        public string Message { get; set; }
    }
}
