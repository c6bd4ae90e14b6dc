using System;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// Customer Object in Magento 2 containing details about the Customer
    /// </summary>
    [Serializable()]
    [JsonRoot("customer")]
    public class Customer : BaseMagentoObject, IDateFilterableObject, IUniqueIdObject
    {
        /// <summary>
        /// Customer ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Group ID
        /// </summary>
        public int? group_id { get; set; }

        /// <summary>
        /// The Customer creation date.
        /// </summary>
        public DateTime? created_at { get; set; }

        /// <summary>
        /// Default billing address ID
        /// </summary>
        public string default_billing { get; set; }

        /// <summary>
        /// Default shipping address ID
        /// </summary>
        public string default_shipping { get; set; }

        /// <summary>
        /// This key's value is set to "" for false and HTTP 200 for true.
        /// </summary>
        public string confirmation { get; set; }

        /// <summary>
        /// Origin store of the customer.
        /// </summary>
        public string created_in { get; set; }

        /// <summary>
        /// The Date of Birth of the customer.
        /// </summary>
        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? dob { get; set; }

        /// <summary>
        /// The primary email address of the customer.
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// The first name of the customer.
        /// </summary>
        public string firstname { get; set; }

        /// <summary>
        /// The last name of the customer.
        /// </summary>
        public string lastname { get; set; }

        /// <summary>
        /// The middle name of the customer.
        /// </summary>
        public string middlename { get; set; }

        /// <summary>
        /// The prefix name of the customer.
        /// </summary>
        public string prefix { get; set; }

        /// <summary>
        /// The suffix name of the customer.
        /// </summary>
        public string suffix { get; set; }

        /// <summary>
        /// The numeric representation of the customer's gender
        /// </summary>
        public int? gender { get; set; }

        /// <summary>
        /// The ID of the store the customer was created in.
        /// Magento assigns all newly created customers to the global store. 
        /// This store cannot be changed.
        /// </summary>
        public int? store_id { get; set; }

        /// <summary>
        /// The tax ID that is assigned to the customer.
        /// </summary>
        public string taxvat { get; set; }

        /// <summary>
        /// The website ID of the store the website is assigned to.
        /// </summary>
        public int? website_id { get; set; }

        /// <summary>
        /// A list of addresses assigned to this customer.You can only assign the default_shipping and default_billing addresses with this option.
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("address")]
        public Address[] addresses { get; set; }

        /// <summary>
        /// Flag whether auto group changing disabled for this customer ("1" means disabled)
        /// </summary>
        public int? disable_auto_group_change { get; set; }

        /// <summary>
        /// The timestamp of the customer's most recent account change.
        /// </summary>
        public DateTime? updated_at { get; set; }

        /// <summary>
        /// An array of values for additional customer custom attributes. You can refer to customer metadata to get a complete list
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("custom_attribute")]
        public CustomAttribute[] custom_attributes { get; set; }


        /// <summary>
        /// unique_id is a string view of id for IUniqueIdObject and is kept out of both JSON and
        /// XML so that the customer is not sent twice with the same key.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string unique_id
        {
            get
            {
                // A null id gives the string form produced by GetNullableIntAsString, so callers
                // must not assume a number is always present.
                return id.GetNullableIntAsString();
            }

            // Writing unique_id overwrites id, so a text value that GetStringAsNullableInt cannot
            // turn into a number may clear the customer's id.
            set
            {
                id = value.GetStringAsNullableInt();
            }
        }
    }
}
