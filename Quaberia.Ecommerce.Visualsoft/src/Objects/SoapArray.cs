/*
 * Wraps a list so it serializes as a SOAP-encoded array. Items itself is ignored by XML
 * serialization, and SoapItems is written instead as item elements, each typed with XsdType. The
 * arrayType attribute is derived from XsdType and the item count, so Items must be set before
 * serializing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class SoapArray<T>
    {
        [XmlAttribute(Namespace = "http://schemas.xmlsoap.org/soap/encoding/")]
        public string arrayType
        {
            // With XsdType "int" and three items this yields xsd:int[3]. The empty setter drops
            // any incoming value.
            get => string.Format("xsd:{0}[{1}]", XsdType, Items.Count);
            set { }
        }

        [XmlAttribute(Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string type
        {
            get => "SOAP-ENC:Array";
            set { }
        }

        [XmlIgnore]
        public string XsdType { get; set; }

        [XmlElement("item")]
        public List<SoapArrayItem<T>> SoapItems
        {
            // Builds a fresh list on every read, so edits made to the returned list never reach
            // Items.
            get => Items.Select(i => new SoapArrayItem<T>() { Value = i, type = "xsd:" + XsdType }).ToList();
            set => Items = value.Select(i => i.Value).ToList();
        }

        [XmlIgnore]
        public List<T> Items { get; set; }
    }

    public class SoapArrayItem<T>
    {
        [XmlText]
        public T Value { get; set; }

        [XmlAttribute(Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string type { get; set; }
    }
}
