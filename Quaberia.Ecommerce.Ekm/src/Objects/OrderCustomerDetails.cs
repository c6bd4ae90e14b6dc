/*
 * Customer and billing details embedded in an order's JSON under customer_details, mapped field by
 * field with no logic of their own.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class OrderCustomerDetails
	{
		/// <summary>
		/// Nullable, so a missing or null customer_id deserializes to null rather than 0.
		/// </summary>
		[JsonProperty("customer_id")]
		public long? CustomerId { get; set; }
		[JsonProperty("email_address")]
		public string EmailAddress { get; set; }
		[JsonProperty("first_name")]
		public string FirstName { get; set; }
		[JsonProperty("last_name")]
		public string LastName { get; set; }
		[JsonProperty("company")]
		public string Company { get; set; }
		[JsonProperty("address")]
		public string Address { get; set; }
		[JsonProperty("address2")]
		public string Address2 { get; set; }
		[JsonProperty("town")]
		public string Town { get; set; }
		[JsonProperty("county")]
		public string County { get; set; }
		[JsonProperty("country")]
		public string Country { get; set; }
		[JsonProperty("post_code")]
		public string PostCode { get; set; }
		[JsonProperty("telephone")]
		public string Telephone { get; set; }
		[JsonProperty("fax")]
		public string Fax { get; set; }
		/// <summary>
		/// Nullable, so an unknown value stays distinct from false.
		/// </summary>
		[JsonProperty("billing_address_verified")]
		public bool? BillingAddressVerified { get; set; }
	}
}
