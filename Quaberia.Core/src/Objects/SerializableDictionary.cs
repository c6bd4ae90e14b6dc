using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// A dictionary that XmlSerializer can write: each pair is an "item" element holding a "key"
    /// and a "value" element, each serialized with its own type's serializer.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private const string ItemElement = "item";
        private const string KeyElement = "key";
        private const string ValueElement = "value";

        // Made on first use, so that a dictionary of values XmlSerializer cannot write (e.g. JToken,
        // kept out of the XML with XmlIgnore) can still be created and used as a dictionary.
        private static XmlSerializer _keySerializer;
        private static XmlSerializer _valueSerializer;
        private static XmlSerializer KeySerializer => _keySerializer ?? (_keySerializer = new XmlSerializer(typeof(TKey)));
        private static XmlSerializer ValueSerializer => _valueSerializer ?? (_valueSerializer = new XmlSerializer(typeof(TValue)));

        /// <summary>The element name of each pair; a derived dictionary can name it otherwise.</summary>
        protected virtual string ItemTagName => ItemElement;

        public static bool IsNullOrEmpty(SerializableDictionary<TKey, TValue> dictionary)
        {
            return dictionary == null || dictionary.Count == 0;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            reader.MoveToContent();

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement(ItemTagName);

                reader.ReadStartElement(KeyElement);
                TKey key = (TKey)KeySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement(ValueElement);
                TValue value = (TValue)ValueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                this.Add(key, value);

                reader.ReadEndElement();
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement(ItemTagName);

                writer.WriteStartElement(KeyElement);
                KeySerializer.Serialize(writer, pair.Key);
                writer.WriteEndElement();

                writer.WriteStartElement(ValueElement);
                ValueSerializer.Serialize(writer, pair.Value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
