/*
 * Models a customer record for JSON and XML, together with its marketing-consent sub-object,
 * single and list response wrappers, and an error payload. XmlType names the XML element
 * "customer". Properties marked JsonIgnore, the address-id-validation attribute and the metafield
 * list, appear only in XML. The other properties map to snake_case JSON keys and kebab-case XML
 * elements. The wrappers expose their payload through the base Value or Values override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    [XmlType("customer")]
    public class Customer : BaseDateFilterableObject
    {
        /// <summary>
        /// This is written as an XML attribute on the customer element rather than as a child
        /// element, and it is never read or written as JSON.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute("address-id-validation")]
        public string AddressIdValidation { get; set; }

        /// <summary>
        /// In XML this is an addresses element with one address child per entry. DefaultAddress is
        /// a separate property and is serialized on its own.
        /// </summary>
        [JsonProperty("addresses")]
        [System.Xml.Serialization.XmlArray("addresses")]
        [System.Xml.Serialization.XmlArrayItem("address")]
        public CustomerAddress[] Addresses { get; set; }

        [JsonProperty("currency")]
        [System.Xml.Serialization.XmlElement("currency")]
        public string Currency { get; set; }

        [JsonProperty("default_address")]
        [System.Xml.Serialization.XmlElement("default-address")]
        public CustomerAddress DefaultAddress { get; set; }

        [JsonProperty("email")]
        [System.Xml.Serialization.XmlElement("email")]
        public string Email { get; set; }

       [JsonProperty("email_marketing_consent")]
        [System.Xml.Serialization.XmlElement("email-marketing-consent")]
        public MarketingConsent EmailMarketingConsent { get; set; }

        [JsonProperty("first_name")]
        [System.Xml.Serialization.XmlElement("first-name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        [System.Xml.Serialization.XmlElement("last-name")]
        public string LastName { get; set; }

        [JsonProperty("last_order_id")]
        [System.Xml.Serialization.XmlElement("last-order-id")]
        public long? LastOrderId { get; set; }

        [JsonProperty("last_order_name")]
        [System.Xml.Serialization.XmlElement("last-order-name")]
        public string LastOrderName { get; set; }

        /// <summary>
        /// This list is carried only in XML. JSON serialization skips it, so a customer read from
        /// JSON leaves it null.
        /// </summary>
        [JsonIgnore]
        [XmlArray("metafields")]
        [XmlArrayItem("metafield")]
        public List<MetaField> MetaFields { get; set; }

        [JsonProperty("multipass_identifier")]
        [System.Xml.Serialization.XmlElement("multipass-identifier")]
        public string MultipassIdentifier { get; set; }

        [JsonProperty("note")]
        [System.Xml.Serialization.XmlElement("note")]
        public string Note { get; set; }

        [JsonProperty("orders_count")]
        [System.Xml.Serialization.XmlElement("orders-count")]
        public int? OrdersCount { get; set; }

        [JsonProperty("password")]
        [System.Xml.Serialization.XmlElement("password")]
        public string Password { get; set; }

        [JsonProperty("password_confirmation")]
        [System.Xml.Serialization.XmlElement("password-confirmation")]
        public string PasswordConfirmation { get; set; }

        [JsonProperty("phone")]
        [System.Xml.Serialization.XmlElement("phone")]
        public string Phone { get; set; }

        [JsonProperty("sms_marketing_consent")]
        [System.Xml.Serialization.XmlElement("sms-marketing-consent")]
        public MarketingConsent SmsMarketingConsent { get; set; }

        [JsonProperty("state")]
        [System.Xml.Serialization.XmlElement("state")]
        public string State { get; set; }

        /// <summary>
        /// Tags are kept as one string, not an array. Splitting the string into individual tags is
        /// left to the caller.
        /// </summary>
        [JsonProperty("tags")]
        [System.Xml.Serialization.XmlElement("tags")]
        public string Tags { get; set; }

        [JsonProperty("tax_exempt")]
        [System.Xml.Serialization.XmlElement("tax-exempt")]
        public bool? TaxExempt { get; set; }

        /// <summary>
        /// In XML this is a tax-exemptions element that wraps one tax-exemption element per code.
        /// </summary>
        [JsonProperty("tax_exemptions")]
        [System.Xml.Serialization.XmlArray("tax-exemptions")]
        [System.Xml.Serialization.XmlArrayItem("tax-exemption")]
        public string[] TaxExemptions { get; set; }

        [JsonProperty("total_spent")]
        [System.Xml.Serialization.XmlElement("total-spent")]
        public decimal? TotalSpent { get; set; }

        [JsonProperty("verified_email")]
        [System.Xml.Serialization.XmlElement("verified-email")]
        public bool? VerifiedEmail { get; set; }
    }

    /// <summary>
    /// Shared shape for both the email and SMS consent properties. ConsentUpdatedAt is nullable, so
    /// a missing timestamp stays null instead of becoming DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class MarketingConsent
    {
        [JsonProperty("state")]
        [System.Xml.Serialization.XmlElement("state")]
        public string State { get; set; }

        [JsonProperty("opt_in_level")]
        [System.Xml.Serialization.XmlElement("opt-in-level")]
        public string OptInLevel { get; set; }

        [JsonProperty("consent_updated_at")]
        [System.Xml.Serialization.XmlElement("consent-updated-at")]
        public DateTime? ConsentUpdatedAt { get; set; }

        [JsonProperty("consent_collected_from")]
        [System.Xml.Serialization.XmlElement("consent-collected-from")]
        public string ConsentCollectedFrom { get; set; }
    }


    public class CustomerResponse : BaseObjectResponse<Customer>
    {
        [JsonProperty("customer")]
        public Customer Customer { get; set; }

        /// <summary>
        /// Returns the customer found under the "customer" key, or null when that key was absent.
        /// </summary>
        public override Customer Value
        {
            get { return Customer; }
        }
    }

    public class CustomerListResponse : BaseListResponse<Customer>
    {
        [JsonProperty("customers")]
        public List<Customer> Customers { get; set; }

        /// <summary>
        /// Returns the list from "customers" unchanged, or null when that key was absent.
        /// </summary>
        public override IEnumerable<Customer> Values
        {
            get { return Customers; }
        }
    }

	/// <summary>
	/// Holds the "errors" list from a response body. It is a separate type from the Errors list on
	/// model objects.
	/// </summary>
	public class ErrorResponse
	{
		[JsonProperty("errors")]
		public List<string> Errors { get; set; }

		/// <summary>
		/// Joins the messages one per line, so ["a", "b"] becomes "a", a newline, then "b". A null
		/// list gives an empty string, and so does an empty list, because joining nothing yields
		/// "".
		/// </summary>
		public override string ToString()
		{
			if (Errors != null)
				return String.Join(Environment.NewLine, Errors);

			return String.Empty;
		}
	}
}
