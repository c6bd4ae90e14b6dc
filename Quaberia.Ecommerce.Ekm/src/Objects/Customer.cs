using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Ekm.Interfaces;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// Customer record as exchanged with the shop, including its stored addresses.
	/// </summary>
	public class Customer : BaseEkmObject, IHasFriendlyIdentifier
	{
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
		/// Email address the customer logs into their account.
		/// </summary>
		[JsonProperty("email_address")]
		public string EmailAddress { get; set; }
		/// <summary>
		/// Number of orders the customer has made.
		/// </summary>
		[JsonProperty("order_count")]
		public int? OrderCount { get; set; }
		/// <summary>
		/// The current loyalty points of the customer.
		/// </summary>
		[JsonProperty("loyalty_points")]
		public double? LoyaltyPoints { get; set; }

		/// <summary>
		/// Read back through GetCreatedDate for incremental exports of new records.
		/// </summary>
		[JsonProperty("created_date")]
		public DateTime? CreatedDate { get; set; }

		[JsonProperty("modified_date")]
		public DateTime? ModifiedDate { get; set; }

		/// <summary>
		/// Last date the customer logged in (deprecated).
		/// </summary>
		[JsonProperty("last_login_date")]
		public DateTime? LastLoginDate { get; set; }
		/// <summary>
		/// Last date a user attempted to log in to their account.
		/// </summary>
		[JsonProperty("last_login_attempt_date")]
		public DateTime? LastLoginAttemptDate { get; set; }
		/// <summary>
		/// If customers account is locked.
		/// </summary>
		[JsonProperty("locked")]
		public bool? Locked { get; set; }
		/// <summary>
		/// Date the customer account was locked.
		/// </summary>
		[JsonProperty("locked_date")]
		public DateTime? LockedDate { get; set; }
		/// <summary>
		/// Date the customer account lock expires.
		/// </summary>
		[JsonProperty("locked_end_date")]
		public DateTime? LockedEndDate { get; set; }
		/// <summary>
		/// Current subscription setting for the customer on the store.
		/// </summary>
		[JsonProperty("is_subscribed_to_newsletter")]
		public bool? IsSubscribedToNewsletter { get; set; }
		/// <summary>
		/// Optional. "If set (usually via import) will set the all customers addresses listed on this object. If an address exists for both the billing and shipping use, only provide one object and list under this property name."
		/// </summary>
		[JsonProperty("addresses")]
		[XmlArrayItem("Address")]
		public CustomerAddress[] Addresses { get; set; }

		/// <summary>
		/// Supplies the date that export settings compare against to find modified customers.
		/// </summary>
		public override DateTime? GetModifiedDate()
		{
			return ModifiedDate;
		}

		public override DateTime? GetCreatedDate()
		{
			return CreatedDate;
		}

		/// <summary>
		/// Prefers the email address, then the name; returns null when neither is set so callers
		/// can fall back to another identifier.
		/// </summary>
		public string GetFriendlyRecordIdentifier()
		{
			if (!string.IsNullOrEmpty(EmailAddress))
			{
				return $"customer with email address {EmailAddress}";
			}
			else if (!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
			{
				// With only one name part set this leaves an extra space, for example "customer
				// with name  Smith".
				return $"customer with name {FirstName} {LastName}";
			}
			return null;
		}
	}
}
