/*
 * Data shape for a postal and contact address, written as an <address> element in XML. Order uses
 * it for billing_address and, through LinkedResource, for shipping addresses, and Customer links
 * to its addresses the same way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("address")]
    public class Address
    {
        public int? id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string company { get; set; }
        public string street_1 { get; set; }
        public string street_2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string country { get; set; }
        public string country_iso2 { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public List<FormField> form_fields { get; set; }
    }
}
