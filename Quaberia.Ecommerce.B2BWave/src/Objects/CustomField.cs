/*
 * Holds one arbitrary JSON value as a tree and carries it through XmlSerializer by implementing
 * IXmlSerializable; the tree is either scalar text in Value, named children in Object or ordered
 * children in Array. The JToken constructor builds the tree recursively. WriteXml turns scalars
 * into element text, map keys into child element names and list entries into item elements. Read
 * parses that same shape back, and ReadXml copies its result onto the instance being deserialized.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    public class CustomField : IXmlSerializable
    {
        /// <summary>
        /// WriteXml checks this first, so a non-empty Value is written even if Object or Array is
        /// also set.
        /// </summary>
        public string Value { get; set; }
        public SerializableDictionary<string, CustomField> Object { get; set; }
        public List<CustomField> Array { get; set; }
        private const string ArrayElement = "item";

        public CustomField()
        { }
        public CustomField(JToken json)
        {
            switch (json.Type)
            {
                case JTokenType.Object:
                    {
                        Object = new SerializableDictionary<string, CustomField>();
                        foreach (JProperty childProp in json.Children<JProperty>())
                            Object.Add(childProp.Name, new CustomField(childProp.Value));
                        break;
                    }
                case JTokenType.Array:
                    {
                        Array = new List<CustomField>();
                        foreach (JToken childProp in json.Children())
                            Array.Add(new CustomField(childProp));
                        break;
                    }
                // Strings, numbers, booleans and dates all become text here, so their JSON type is
                // not kept; after an XML round trip every scalar comes back as a string.
                default: Value = ((object)json).ToString(); break;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var r = Read(reader);
            this.Value = r.Value;
            this.Object = r.Object;
            this.Array = r.Array;
        }

        public void WriteXml(XmlWriter writer)
        {
            // An empty string counts as no value, so such a field writes no content and reads back
            // with all three members null.
            if (!string.IsNullOrEmpty(Value))
                writer.WriteString(Value);
            else if (Object != null)
            {
                foreach (KeyValuePair<string, CustomField> pair in Object)
                {
                    // Encoding makes any key a legal element name, e.g. a key "2nd name" becomes
                    // _x0032_nd_x0020_name; Read reverses it with DecodeName.
                    writer.WriteStartElement(XmlConvert.EncodeName(pair.Key.ToString()));
                    pair.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            else if (Array != null)
            {
                foreach (var v in Array)
                {
                    // An empty list writes no item elements, so it reads back with Array null
                    // rather than empty.
                    writer.WriteStartElement(ArrayElement);
                    v.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        private CustomField Read(XmlReader reader)
        {
            CustomField returnValue = new CustomField();

            // Must be captured before reader.Read(), which moves past the start tag.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();

            // A self-closing element has no end tag, so it returns before the finally block that
            // would consume one.
            if (isEmpty)
                return new CustomField();

            reader.MoveToContent();

            try
            {
                if (reader.NodeType == XmlNodeType.Text)
                {
                    returnValue.Value = reader.ReadContentAsString();
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    // The first child's name picks the shape: item means a list, and any other
                    // name means a map keyed by the decoded element names.
                    if (reader.Name != ArrayElement)
                    {
                        returnValue.Object = new SerializableDictionary<string, CustomField>();
                        while (reader.IsStartElement())
                        {
                            returnValue.Object.Add(XmlConvert.DecodeName(reader.Name), Read(reader));
                            // Skips whitespace after each child so the loop stops at the parent's end tag.
                            reader.MoveToContent();
                        }
                    }
                    else
                    {
                        returnValue.Array = new List<CustomField>();
                        while (reader.NodeType == XmlNodeType.Element && reader.Name == ArrayElement)
                        {
                            returnValue.Array.Add(Read(reader));
                            reader.MoveToContent();
                        }
                    }
                }
            }
            finally
            {
                // Consumes this element's end tag, leaving the reader just after it so the
                // parent's loop can continue with the next sibling.
                reader.ReadEndElement();
            }
            return returnValue;
        }
    }
}
