/*
 * Holds the addresses and groups linked to a customer. Both lists start empty rather than null,
 * and each entry is written as an address or group element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations
{
    public class AssociationsCustomer
    {
        public AssociationsCustomer()
        {
            this.addresses = new List<Address>();
            this.groups = new List<CustomerGroup>();
        }

        [XmlArrayItem("address")]
        public List<Address> addresses { get; set; }
        [XmlArrayItem("group")]
        public List<CustomerGroup> groups { get; set; }
    }
}
