/*
 * Id and IdType serialize as XML attributes, and the XML type of ProductCollection is named
 * Products.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Amazon.Objects
{
    public class Product
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string IdType { get; set; }
    }

    [XmlType("Products")]
    public class ProductCollection : List<Product> { }
}
