/*
 * Name and value pair with an optional id, written as <custom_field>; Product holds an array of
 * them.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("custom_field")]
    public class CustomField
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
