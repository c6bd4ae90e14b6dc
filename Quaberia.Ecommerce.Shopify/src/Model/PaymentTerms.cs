using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// Shopify GraphQL object for PaymentTerms
	/// </summary>
	[Serializable()]
	public class PaymentTerms
    {
		/// <summary>
		/// The total amount that has been paid already for the draft order using this payment term.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount")]
		[XmlElement("amount")]
		public decimal? Amount { get; set; }

		/// <summary>
		/// The currency code of the total amount that has been paid already for the draft order using this payment term.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("currency")]
		[XmlElement("currency")]
		public string Currency { get; set; }

		/// <summary>
		/// The payment terms name. For example, "Net 30 EOM”.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("payment_terms_name")]
		[XmlElement("payment-terms-name")]
		public string PaymentTermsName { get; set; }

		/// <summary>
		/// The payment terms type.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("payment_terms_type")]
		[XmlElement("payment-terms-type")]
		public string PaymentTermsType { get; set; }

		/// <summary>
		/// The number of days between the invoice date and the due date.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("due_in_days")]
		[XmlElement("due-in-days")]
		public int? DueInDays { get; set; }

		/// <summary>
		/// The payment schedules for a draft order.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("payment_schedules")]
		[XmlArray("payment-schedules")]
		[XmlArrayItem("payment-schedule")]
		public PaymentSchedule[] PaymentSchedules { get; set; }
	}

	/// <summary>
	/// Shopify GraphQL object for PaymentSchedule
	/// </summary>
	[Serializable()]
	public class PaymentSchedule
	{
		/// <summary>
		/// The requested amount for this part of the order.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount")]
		[XmlElement("amount")]
		public decimal? Amount { get; set; }

		/// <summary>
		/// The currency the payment schedule amount is in for this part of the order.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("currency")]
		[XmlElement("currency")]
		public string Currency { get; set; }

		/// <summary>
		/// The issue date for the payment schedule, used as the start date to calculate the due date.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("issued_at")]
		[XmlElement("issued-at")]
		public DateTime? IssuedAt { get; set; }

		/// <summary>
		/// The due date of the shop. Required before the order can be marked as paid.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("due_at")]
		[XmlElement("due-at")]
		public DateTime? DueAt { get; set; }

		/// <summary>
		/// The payment date when the order was marked as paid.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("completed_at")]
		[XmlElement("completed-at")]
		public DateTime? CompletedAt { get; set; }

		/// <summary>
		/// The expected payment method for the invoice. This can also be None when no payment backup fallback should be attempted, such as when marking the order as paid.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("expected_payment_method")]
		[XmlElement("expected-payment-method")]
		public string ExpectedPaymentMethod { get; set; }
	}
}
