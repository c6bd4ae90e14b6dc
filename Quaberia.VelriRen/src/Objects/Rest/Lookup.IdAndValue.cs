namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// Represents a lookup identifier and value.
    /// </summary>
    [XmlType("lookup")]
    public class Lookup {
        /// <summary>
        /// Represents the id of this lookup result.
        /// </summary>
        [XmlElement("id")]
        public int id { get; set; }

        /// <summary>
        /// Represents the value of this lookup result.
        /// </summary>
        [XmlElement("value")]
        public string value { get; set; }
    }
}
