namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A customer's billing or shipping address.
    /// </summary>
    public class Address
    {
        /// <summary>
        /// First name.
        /// </summary>
        public string first_name { get; set; }

        /// <summary>
        /// Last name.
        /// </summary>
        public string last_name { get; set; }

        /// <summary>
        /// Company name.
        /// </summary>
        public string company { get; set; }

        /// <summary>
        /// Address line 1.
        /// </summary>
        public string address_1 { get; set; }

        /// <summary>
        /// Address line 2.
        /// </summary>
        public string address_2 { get; set; }

        /// <summary>
        /// City name.
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// Full state name.
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// Postal code.
        /// </summary>
        public string postcode { get; set; }

        /// <summary>
        /// Full country name.
        /// </summary>
        public string country { get; set; }

        /// <summary>
        /// Email address.
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// Phone number.
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Address()
        {
        }
    }
}
