/*
 * Holds a JSON value in a form XmlSerializer can write and read: an object becomes a dictionary of
 * named children, an array becomes a list, and any other value becomes text. It is built from a
 * JToken and turned back into one by ToJToken. ReadXml and WriteXml map keys to encoded element
 * names and array entries to repeated item elements. The JToken constructor sets just one of the
 * three members. ToJToken checks Object first, then Array, while WriteXml checks Text first.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    public class SerializableObject : IXmlSerializable
    {
        private const string ArrayElement = "item";

        public string Text { get; set; }

        public SerializableDictionary<string, SerializableObject> Object { get; set; }

        public List<SerializableObject> Array { get; set; }

        public XmlSchema GetSchema()
        {
            // Not a required method in .net 4.0            
            return null;
        }

        public SerializableObject()
        { }

        // To create a serializable object we ultimately create a serializable object from a JToken    
        public SerializableObject(JToken json)
        {
            // A null token leaves all three members null, and ToJToken then returns a JValue built
            // from the null Text.
            if (json != null)
            {
                switch (json.Type)
                {
                    case JTokenType.Object:

                        Object = new SerializableDictionary<string, SerializableObject>();

                        foreach (JProperty jsonProperty in json.Children<JProperty>())
                        {
                            Object.Add(jsonProperty.Name, new SerializableObject(jsonProperty.Value));
                        }

                        break;

                    case JTokenType.Array:

                        Array = new List<SerializableObject>();

                        foreach (JToken jsonArrayItem in json.Children())
                        {
                            Array.Add(new SerializableObject(jsonArrayItem));
                        }

                        break;

                    default:

                        // Scalars keep only their text, so ToJToken returns numbers and booleans
                        // as strings. For example, the number 5 comes back as the string "5".
                        Text = json.ToString();
                        break;
                }
            }
        }

        // Convert back to a JToken when we need it as a native JToken item for the API service to handle
        public JToken ToJToken()
        {
            JToken jtoken;

            if (Object != null)
            {
                jtoken = new JObject();

                foreach (var pair in Object)
                {
                    // Null children stay as null entries.
                    var value = pair.Value?.ToJToken();
                    ((JObject)jtoken).Add(pair.Key, value);
                }
            }
            else if (Array != null)
            {
                jtoken = new JArray();

                foreach (var value in Array)
                {
                    ((JArray)jtoken).Add(value?.ToJToken());
                }
            }
            else
            {
                jtoken = new JValue(Text);
            }

            return jtoken;
        }

        public void ReadXml(XmlReader reader)
        {
            SerializableObject value = ReadObject(reader);
            Text = value.Text;
            Object = value.Object;
            Array = value.Array;
        }

        private SerializableObject ReadObject(XmlReader reader)
        {
            var value = new SerializableObject();
            // IsEmptyElement must be read before Read moves past the start tag. An empty element
            // has no end tag, so the method returns before the finally block can call
            // ReadEndElement.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return new SerializableObject();
            }

            // skip any leading whitespace
            reader.MoveToContent();

            try
            {
                // The content decides the shape: text becomes Text, a first child named item
                // starts an array, and any other first child starts an object.
                if (reader.NodeType == XmlNodeType.Text)
                {
                    value.Text = reader.ReadContentAsString();
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == ArrayElement)
                    {
                        value.Array = new List<SerializableObject>();
                        
                        // Loop while we have items of our array
                        while (reader.NodeType == XmlNodeType.Element && reader.Name == ArrayElement)
                        {
                            value.Array.Add(ReadObject(reader));
                            // The nested ReadObject has already consumed the end tag; skips any
                            // whitespace, positioning on the next sibling.
                            reader.MoveToContent();
                        }                        
                    }
                    else
                    {
                        value.Object = new SerializableDictionary<string, SerializableObject>();

                        while (reader.IsStartElement())
                        {
                            // DecodeName reverses the EncodeLocalName used by WriteXml, so keys
                            // that are not valid XML names survive the round trip.
                            value.Object.Add(XmlConvert.DecodeName(reader.Name), ReadObject(reader));
                            reader.MoveToContent();
                        }
                    }
                }
            }
            finally
            {
                // Consumes this element's end tag, so the caller goes on at the next sibling.
                reader.ReadEndElement();
            }

            return value;
        }

        public void WriteXml(XmlWriter writer)
        {
            // An empty Text, Object or Array writes no content, so each one reads back as an
            // instance with every member null.
            if (!String.IsNullOrEmpty(Text))
            {
                writer.WriteString(Text);
            }
            else if (Object != null)
            {
                foreach (var pair in Object)
                {
                    writer.WriteStartElement(XmlConvert.EncodeLocalName(pair.Key));
                    pair.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
            else if (Array != null)
            {
                foreach (var itemValue in Array)
                {
                    writer.WriteStartElement(ArrayElement);
                    itemValue.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
    }
}
