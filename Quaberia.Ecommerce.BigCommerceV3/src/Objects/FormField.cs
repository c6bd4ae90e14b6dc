/*
 * Name and value pair written as <form_field>, used by Address, Customer and Order.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("form_field")]
    public class FormField
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
