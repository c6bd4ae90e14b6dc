using Newtonsoft.Json;
using System;

namespace Quaberia.Ecommerce.Ekm.Objects
{
    /// <summary>
    /// An address stored on a customer, also used as an order's shipping address.
    /// </summary>
    public class CustomerAddress : BaseEkmObject
    {
        /// <summary>
        /// Autonumber unique identifier of the customer.
        /// </summary>
        [JsonProperty("customer_id")]
        public long? CustomerId { get; set; }
        /// <summary>
        /// First name of the customer.
        /// </summary>
        [JsonProperty("first_name")]
        public string FirstName { get; set; }
        /// <summary>
        /// Last name of the customer.
        /// </summary>
        [JsonProperty("last_name")]
        public string LastName { get; set; }
        /// <summary>
        /// Name of the company the customer works for.
        /// </summary>
        [JsonProperty("company")]
        public string Company { get; set; }
        /// <summary>
        /// First line of address of the shipping address.
        /// </summary>
        [JsonProperty("address")]
        public string Address { get; set; }
        /// <summary>
        /// Second line of address of the shipping address.
        /// </summary>
        [JsonProperty("address2")]
        public string Address2 { get; set; }
        /// <summary>
        /// Town/city which the customer resides.
        /// </summary>
        [JsonProperty("town")]
        public string Town { get; set; }
        /// <summary>
        /// County which the customer resides.
        /// </summary>
        [JsonProperty("county")]
        public string County { get; set; }
        /// <summary>
        /// Country the customer resides.
        /// </summary>
        [JsonProperty("country")]
        public string Country{ get; set; }
        /// <summary>
		///  Friendly name of the country.
        /// </summary>
        [JsonProperty("friendly_country")]
        public string FriendlyCountry { get; set; }
        /// <summary>
        /// Postcode - in the correct format according to the appropriate courier countrt format.
        /// </summary>
        [JsonProperty("post_code")]
        public string PostCode { get; set; }
        /// <summary>
        /// Contact telephone number for the customer.
        /// </summary>
        [JsonProperty("telephone")]
        public string Telephone { get; set; }
        /// <summary>
        /// Fax Number for the customer (deprecated).
        /// </summary>
        [JsonProperty("fax")]
        public string Fax { get; set; }
        /// <summary>
        /// Determines if this is the customers preferred billing address, if set to be so upon account creation, all new orders will import their billing address as this first already made address set as preferred.
        /// </summary>
        [JsonProperty("is_preferred_billing_address")]
        public bool? IsPreferredBillingAddress { get; set; }
        /// <summary>
        /// Determines if this is the customers preferred shipping address, if set to be so upon account creation, all new orders will use this shipping address if the shipping details have not been updated at checkout.
        /// </summary>
        [JsonProperty("is_preferred_shipping_address")]
        public bool? IsPreferredShippingAddress { get; set; }

        /// <summary>
        /// Nullable so that records without dates still deserialize.
        /// </summary>
        [JsonProperty("created_date")]
        public DateTime? CreatedDate { get; set; }

        [JsonProperty("modified_date")]
        public DateTime? ModifiedDate { get; set; }
    }
}
