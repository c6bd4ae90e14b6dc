/*
 * Customer record with its password sub-object. It inherits id plus created and modified dates,
 * and its value fields are nullable so an unset value stays distinct from zero or false.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    /// <summary>
    /// Represents a BigCommerce customer on a BigCommerce store.
    /// </summary>
    [XmlType("customer")]
    public class Customer : BaseFilterableBigCommerceObject
    {
        /// <summary>
        /// Password changes travel in this nested Authentication object rather than as top-level
        /// customer fields.
        /// </summary>
        public Authentication _authentication { get; set; }
        public string company { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        public string phone { get; set; } // readable and writable
        public decimal? store_credit { get; set; } // read only
        public string registration_ip_address { get; set; } // read only
        public int? customer_group_id { get; set; } // read only
        public string notes { get; set; }
        public string tax_exempt_category { get; set; }
        public bool? accepts_marketing { get; set; }
        /// <summary>
        /// This is a LinkedResource, so the address list itself sits in records, which JSON never
        /// reads or writes.
        /// </summary>
        public LinkedResource<Address> addresses { get; set; }
        public FormField[] form_fields { get; set; }
        public bool? reset_pass_on_login { get; set; }
    }

    public class Authentication
    {
        public string force_reset { get; set; }
        public string password { get; set; }
        public string password_confirmation { get; set; }
    }
}
