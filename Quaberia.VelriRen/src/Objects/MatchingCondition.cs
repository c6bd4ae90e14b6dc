using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects
{
    /// <summary>
    /// Building blocks for conditions to attempt matching
    /// </summary>
    [Serializable]
    [XmlType("MatchField")]
    public class MatchField
    {
        [XmlAttribute]
        public string Field { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        [XmlAttribute]
        public ComparisonEnum Comparison { get; set; }

        [XmlAttribute]
        public ValueTypeEnum ValueType { get; set; }
    }

    /// <summary>
    /// Conditions for matching an external Quaberia Mapping Object on to a VelriRen Object using the Quaberia getSingle API call
    /// </summary>
    [Serializable]
    [XmlRoot("MatchCondition")]
    public class MatchCondition : List<MatchField>, IXmlSerializable
    {
        private static readonly XmlSerializer _fieldSerializer = new XmlSerializer(typeof(MatchField));

        [XmlAttribute]
        public LogicOperatorEnum LogicOperator { get; set; }

        // XmlSerializer writes only the items of a collection, so its attributes are read and written here.
        XmlSchema IXmlSerializable.GetSchema() => null;

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            LogicOperator = MatchConditions.ReadAttribute(reader, "LogicOperator", LogicOperator);
            MatchConditions.ReadItems(reader, this, _fieldSerializer);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("LogicOperator", LogicOperator.ToString());
            MatchConditions.WriteItems(writer, this, _fieldSerializer);
        }
    }

    /// <summary>
    /// Conditions set for matching an external Quaberia Mapping Object on to a VelriRen Object using the Quaberia getSingle API call
    /// </summary>
    [Serializable]
    [XmlRoot("MatchConditions")]
    public class MatchConditions : List<MatchCondition>, IXmlSerializable
    {
        private static readonly XmlSerializer _conditionSerializer = new XmlSerializer(typeof(MatchCondition));

        [XmlAttribute]
        public LogicOperatorEnum LogicOperator { get; set; }

        [XmlAttribute]
        public MatchTypeEnum MatchType { get; set; }

        // XmlSerializer writes only the items of a collection, so its attributes are read and written here.
        XmlSchema IXmlSerializable.GetSchema() => null;

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            LogicOperator = ReadAttribute(reader, "LogicOperator", LogicOperator);
            MatchType = ReadAttribute(reader, "MatchType", MatchType);
            ReadItems(reader, this, _conditionSerializer);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("LogicOperator", LogicOperator.ToString());
            writer.WriteAttributeString("MatchType", MatchType.ToString());
            WriteItems(writer, this, _conditionSerializer);
        }

        internal static T ReadAttribute<T>(XmlReader reader, string name, T defaultValue)
        {
            var value = reader.GetAttribute(name);
            return value == null ? defaultValue : (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Reads the items of the element the reader is on, skipping other elements as XmlSerializer does.
        /// </summary>
        internal static void ReadItems<T>(XmlReader reader, List<T> items, XmlSerializer itemSerializer)
        {
            var isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
                return;
            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                if (itemSerializer.CanDeserialize(reader))
                    items.Add((T)itemSerializer.Deserialize(reader));
                else
                    reader.Skip();
            }
            reader.ReadEndElement();
        }

        internal static void WriteItems<T>(XmlWriter writer, List<T> items, XmlSerializer itemSerializer)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            items.ForEach(item => itemSerializer.Serialize(writer, item, namespaces));
        }
    }
}
