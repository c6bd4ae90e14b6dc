/*
 * Holds a custom field value that mirrors JSON shapes: a scalar string, an object keyed by numeric
 * ids, or an array. Each instance is built recursively from a JToken and has one of Value, Object
 * or Array set. WriteXml and Read turn that tree into nested XML and back. Object keys become
 * encoded element names, and array entries become item elements.
 */
#region using

using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Newtonsoft.Json.Linq;

using Quaberia.Core.Objects;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    public class CustomField : IXmlSerializable {

        #region Private Fields

        /// <summary>
        /// This is the element name for array entries. Read uses it to tell an array from an
        /// object, which works because object keys are numeric and never encode to this name.
        /// </summary>
        const string ArrayElement = "item";

        #endregion
        
        #region Constructor

        public CustomField() { }

        /// <summary>
        /// The constructor recurses into children. Property names must parse as long, or long.Parse
        /// throws, so a JSON object like {"12": "x"} becomes Object[12] with Value "x".
        /// </summary>
        public CustomField(JToken json) {
            switch (json.Type) {
                case JTokenType.Object:
                    this.Object = new SerializableDictionary<long, CustomField>();
                    foreach (JProperty property in json.Children<JProperty>()) {
                        this.Object.Add(long.Parse(property.Name), new CustomField(property.Value));
                    }
                    break;
                case JTokenType.Array:
                    this.Array = new List<CustomField>();

                    foreach (JToken token in json.Children<JToken>()) {
                        this.Array.Add(new CustomField(token));
                    }
                    break;
                default:
                    // Any non-container token, including numbers and booleans, is kept only as its
                    // string form.
                    this.Value = json.ToString();
                    break;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The custom field value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// An associative array with key being custom field ID
        /// </summary>
        public SerializableDictionary<long, CustomField> Object { get; set; }

        /// <summary>
        /// A vanilla array
        /// </summary>
        public List<CustomField> Array { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null, as IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// Reads into a temporary instance and then copies its three members, so all three are
        /// overwritten, including with nulls.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            CustomField items = Read(reader);

            this.Value = items.Value;
            this.Object = items.Object;
            this.Array = items.Array;
        }
        
        public void WriteXml(XmlWriter writer) {
            // Value takes precedence. An empty string Value with no Object and no Array writes
            // nothing, and reads back as an instance with all members null.
            if (!string.IsNullOrEmpty(Value)) {
                writer.WriteString(Value);
            } else if (Object != null) {
                foreach (KeyValuePair<long, CustomField> values in Object) {
                    // Numeric keys are not valid XML names, so they are encoded. For example, key
                    // 12 is written as the element _x0031_2, and Read decodes it back to 12.
                    writer.WriteStartElement(System.Xml.XmlConvert.EncodeName(values.Key.ToString()));
                    values.Value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            } else if (Array != null) {
                foreach (CustomField value in Array) {
                    writer.WriteStartElement(ArrayElement);
                    value.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Expects the reader on a wrapper start element and consumes it through its end tag. An
        /// empty element gives an instance with every member null, which is also what an empty
        /// Object or Array reads back as.
        /// </summary>
        private CustomField Read(XmlReader reader) {                    
            CustomField json = new CustomField();
            
            bool isempty = reader.IsEmptyElement;
            // This moves past the start tag. IsEmptyElement had to be read before this call,
            // because afterwards the reader is on the next node.
            reader.Read();

            if (isempty) {
                return new CustomField();
            }

            // This skips whitespace so the check below sees the first real child node.
            reader.MoveToContent();

            try {
                if (reader.NodeType == global::System.Xml.XmlNodeType.Text) {
                    json.Value = reader.ReadContentAsString();
                    return json;
                }

                if (reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                    if (reader.Name != ArrayElement) {
                        json.Object = new SerializableDictionary<long, CustomField>();
                        while (reader.IsStartElement()) {
                            // Each recursive Read consumes one child element completely, leaving
                            // the reader on the next sibling or the parent's end tag.
                            json.Object.Add(long.Parse(System.Xml.XmlConvert.DecodeName(reader.Name)), Read(reader));
                            reader.MoveToContent();
                        }
                        return json;
                    } else {
                        json.Array = new List<CustomField>();
                        while (reader.NodeType == global::System.Xml.XmlNodeType.Element && reader.Name == ArrayElement) {
                            json.Array.Add(Read(reader));
                            reader.MoveToContent();
                        }
                    }
                }
            } finally {
                // This consumes the wrapper's end tag after text, object or array content,
                // including when the content is returned early.
                reader.ReadEndElement();
            }

            return json;
        }

        #endregion
    }

}
