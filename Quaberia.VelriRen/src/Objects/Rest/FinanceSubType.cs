/*
 * Plain id and name pair for a finance subtype, with XML element names matching the property
 * names.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;

    public class FinanceSubType {

        [XmlElement("id")]
        public int? id { get; set; }

        [XmlElement("name")]
        public string name { get; set; }
    }
}
