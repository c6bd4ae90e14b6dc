/*
 * Id and name reference with the same shape as FinanceSubType. It does not derive from the base
 * object.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System.Xml.Serialization;

    public class FinanceSubTypeReference {

        [XmlElement("id")]
        public int? id { get; set; }

        [XmlElement("name")]
        public string name { get; set; }
    }
}
