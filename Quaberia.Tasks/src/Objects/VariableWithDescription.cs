/*
 * Extends Variable with a Description that round-trips as an XML attribute. ReadXml reads the
 * attribute and then hands the reader to the base class.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

#pragma warning disable 1591

namespace Quaberia.Tasks.Objects
{
    [Serializable]
    public class VariableWithDescription : Variable, IXmlSerializable
    {
        public string Description { get; set; }

        public VariableWithDescription()
        {
            // New instances start with an empty-string value rather than null.
            Value = new QuaberiaObject(string.Empty);
        }

        public VariableWithDescription(string key, QuaberiaObject value, bool encrypt, string description)
        {
            Key = key;
            Value = value;
            Encrypt = encrypt;
            Description = description;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            Description = reader.GetAttribute("Description");
            base.ReadXml(reader);
        }

        /// <summary>
        /// The attribute is written before the base writes anything, because XmlWriter accepts
        /// attributes only before an element's content.
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Description", Description);

            // A null Value is replaced by an empty string before the base class writes it.
            if (Value == null)
                Value = string.Empty;

            base.WriteXml(writer);
        }
    }
}
