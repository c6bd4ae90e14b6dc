using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce customer.
    /// </summary>
    [XmlType("customer")]
    [JsonRoot("customer")]
    public class Customer : BaseWooCommerceObject
    {
        /// <summary>
        /// Email address.
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// First name.
        /// </summary>
        public string first_name { get; set; }

        /// <summary>
        /// Last name.
        /// </summary>
        public string last_name { get; set; }

        /// <summary>
        /// Customer role.
        /// </summary>
        public string role { get; set; }

        /// <summary>
        /// Username.
        /// </summary>
        public string username { get; set; }

        /// <summary>
        /// Even though a password property exists, the API never returns it.
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// Billing address.
        /// </summary>
        public Address billing { get; set; }

        /// <summary>
        /// Shipping address.
        /// </summary>
        public Address shipping { get; set; }

        /// <summary>
        /// Is the customer a paying customer?
        /// </summary>
        public bool? is_paying_customer { get; set; }

        /// <summary>
        /// Customer avatar URL.
        /// </summary>
        public string avatar_url { get; set; }

        /// <summary>
        /// Customer meta data.
        /// </summary>
        [XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }
    }
}
