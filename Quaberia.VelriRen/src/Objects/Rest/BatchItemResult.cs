/*
 * Describes one result entry of a batch as a type and a description, with the XML element names
 * set explicitly.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;

    [XmlType("batchItemResult")]
    public class BatchItemResult {

        [XmlElement("type")]
        public string Type { get; set; }

        /// <summary>
        /// XmlSerializer calls ShouldSerializeType before writing, so a null or empty Type leaves
        /// out the type element.
        /// </summary>
        public bool ShouldSerializeType() {
            return !string.IsNullOrEmpty(Type);
        }

        [XmlElement("description")]
        public string Description { get; set; }

        /// <summary>
        /// The same rule applies to Description: null or "" omits the element.
        /// </summary>
        public bool ShouldSerializeDescription() {
            return !string.IsNullOrEmpty(Description);
        }

    }
}
