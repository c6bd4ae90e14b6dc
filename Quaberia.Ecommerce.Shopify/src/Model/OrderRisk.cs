using System;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// One risk assessment on an order. It has no XmlType attribute, so its XML type name is the
	/// class name. Every member is nullable, so a field the platform leaves out stays null.
	/// Recommendation and Source are free strings with no check against the listed values, and
	/// Score is only meaningful for the assessment kind that the Score comment names.
	/// </summary>
	[Serializable()]
	public class OrderRisk
    {
		/// <summary>
		/// A Boolean value indicating whether to make the order as cancelable if the order is considered high risk.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cause_cancel")]
		[XmlElement("cause-cancel")]
		public bool? CauseCancel { get; set; }

		/// <summary>
		/// The ID of the checkout being updated for the current order.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("checkout_id")]
		[XmlElement("checkout-id")]
		public long? CheckoutId { get; set; }

		/// <summary>
		/// Specifies whether the API should display a warning for the order.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("display")]
		[XmlElement("display")]
		public bool? Display { get; set; }

		/// <summary>
		/// A unique numeric identifier for the order risk assessment.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("id")]
		[XmlElement("id")]
		public long? Id { get; set; }

		/// <summary>
		/// The message of why the risk was raised. Required if the order - risk recommendation is cancel or investigate.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("message")]
		[XmlElement("message")]
		public string Message { get; set; }

		/// <summary>
		/// The order associated with this risk.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("order_id")]
		[XmlElement("order-id")]
		public long? OrderId { get; set; }

		/// <summary>
		/// The recommendation for the associated checkout. Valid values:
		///accept:
		///-Shopify Protect deems the order legitimate and can be fulfilled.
		///cancel
		///-Shopify Protect deems the order as high risk and the order is automatically cancelled. You can undo a Shopify-initiated cancellation later if your risk tolerance changes and you want to fulfill a high-risk order.
		///investigate:
		///-Shopify Protect can’t confidently detect the level of risk on the order. Further investigation is required.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("recommendation")]
		[XmlElement("recommendation")]
		public string Recommendation { get; set; }

		/// <summary>
		/// The fraud score for the order assessment. Applicable to lifetime risk assessments(Shopify Protect high risk order fraud score) only.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("score")]
		[XmlElement("score")]
		public decimal? Score { get; set; }

		/// <summary>
		/// The source where the order risk recommendation came from.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("source")]
		[XmlElement("source")]
		public string Source { get; set; }
	}
}
