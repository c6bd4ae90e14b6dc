using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// One payment transaction. The receipt is kept as raw JSON for the JSON side, and a separate
    /// property mirrors it for XML.
    /// </summary>
    [Serializable()]
	[XmlType("transaction")]
	public class Transaction : BaseShopifyObject
    {
		/// <summary>
		/// The transaction's amount.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount")]
		[XmlElement("amount")]
		public decimal? Amount { get; set; }

		/// <summary>
		/// The Authorization code received from the gateway for an authorization transaction that's required to capture the payment.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("authorization")]
		[XmlElement("authorization")]
		public string Authorization { get; set; }

		/// <summary>
		/// The expiry time for the authorization.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("authorization_expires_at")]
		[XmlElement("authorization-expires-at")]
		public DateTime? AuthorizationExpiresAt { get; set; }

		/// <summary>
		/// The date and time (ISO 8601 format) when the transaction was created.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("created_at")]
		[XmlElement("created-at")]
		public DateTime? CreatedAt { get; set; }

		/// <summary>
		/// The three-letter code (ISO 4217 format) for the shop currency.
		/// Valid values: a three-letter currency code that's listed in the ISO 4217 format.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("currency")]
		[XmlElement("currency")]
		public string Currency { get; set; }

		/// <summary>
		/// An identifier for the device that was used to process the order. The value represents an id object in POS Foundation. For orders not processed through POS, this value is null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("device_id")]
		[XmlElement("device-id")]
		public int? DeviceId { get; set; }

		/// <summary>
		/// For a failed sale or capture transaction, indicates the specific type of error. (GraphQL API)
		/// Valid values: avsFailed, callIssuer, channelNotAllowed, cvvFailed, expiredCard, generic, inactiveCard, incorrectAddress, incorrectCvc, incorrectNumber, incorrectPin, incorrectZip, insufficientFunds, invalidAccount, invalidAmount, invalidCurrency, limitReached, pickUpCard, processingError, pushPending, transactionFrequencyExceeded, unknown.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("error_code")]
		[XmlElement("error-code")]
		public string ErrorCode { get; set; }

		/// <summary>
		/// The attributes related to the extended authorization in this transaction.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("extended_authorization_attributes")]
		[XmlElement("extended-authorization-attributes")]
		public ExtendedAuthorizationAttributes ExtendedAuthorizationAttributes { get; set; }

		/// <summary>
		/// The name of the gateway the transaction was issued through.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("gateway")]
		[XmlElement("gateway")]
		public string Gateway { get; set; }

		/// <summary>
		/// The transaction's type.
		/// Valid values: "authorization", "capture", "change", "email", "refund", "sale", "void".
		/// </summary>
		[Newtonsoft.Json.JsonProperty("kind")]
		[XmlElement("kind")]
		public string Kind { get; set; }

		/// <summary>
		/// The ID of the physical location where the transaction was processed.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("location_id")]
		[XmlElement("location-id")]
		public long? LocationId { get; set; }

		/// <summary>
		/// An optional message that's set by the gateway when a transaction has an error.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("message")]
		[XmlElement("message")]
		public string Message { get; set; }

		/// <summary>
		/// The ID of the order that the transaction is associated with.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("order_id")]
		[XmlElement("order-id")]
		public long? OrderId { get; set; }

		/// <summary>
		/// The order name associated with order_id.
		/// This property is available as of GraphQL API 2024-01
		/// </summary>
		[Newtonsoft.Json.JsonIgnore()]
		[XmlElement("order-name")]
		public string OrderName { get; set; }

		/// <summary>
		/// The optional information about the credit card transaction.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("payment_details")]
		[XmlElement("payment-details")]
		public PaymentDetails PaymentDetails { get; set; }

		/// <summary>
		/// The ID of an associated transaction.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("parent_id")]
		[XmlElement("parent-id")]
		public long? ParentId { get; set; }

		/// <summary>
		/// The attributes related to the extended authorization in this transaction.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("payments_refund_attributes")]
		[XmlElement("payments-refund-attributes")]
		public PaymentsRefundAttributes PaymentsRefundAttributes { get; set; }

		/// <summary>
		/// The date and time (ISO 8601 format) when the transaction was processed.This value is the date that appears on your orders and that's used in the analytic reports.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("processed_at")]
		[XmlElement("processed-at")]
		public DateTime? ProcessedAt { get; set; }

		/// <summary>
		/// The authorization code 
		/// </summary>
		[Newtonsoft.Json.JsonProperty("receipt")]
		[XmlIgnore]
		public JToken ShopifyReceipt { get; set; }
		/// <summary>
		/// XML form of the receipt. It is excluded from JSON so the receipt does not appear twice
		/// there.
		/// </summary>
		[XmlElement("receipt")]
		[Newtonsoft.Json.JsonIgnore()]
		public SerializableObject QuaberiaReceipt
		{
			// Builds a new wrapper on every read, even when ShopifyReceipt is null, so edits to
			// the returned object do not change the receipt.
			get { return new SerializableObject(this.ShopifyReceipt); }
			// Setting null clears the receipt. Any other value becomes a new JToken that replaces
			// it.
			set { this.ShopifyReceipt = value?.ToJToken(); }
		}

		/// <summary>
		/// The origin of the transaction.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("source_name")]
		[XmlElement("source-name")]
		public string SourceName { get; set; }

		/// <summary>
		/// The status of the transaction.
		/// Valid values: failure, pending, success, error.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("status")]
		[XmlElement("status")]
		public string Status { get; set; }

		/// <summary>
		/// PriceSet object has the following properties that shows a shop and presentment currencies for Order, Refund and Calculated Order
		/// </summary>
		[Newtonsoft.Json.JsonProperty("total_unsettled_set")]
		[XmlElement("total-unsettled-set")]
		public PriceSet TotalUnsettledSet { get; set; }

		/// <summary>
		/// Whether the transaction was done in test mode.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("test")]
		[XmlElement("test")]
		public bool? Test { get; set; }

		/// <summary>
		/// The ID of the user that created the transaction if you do not set the source_name to ‘self’.
		/// If there is no user ID associated with the transaction, then the response is null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("user_id")]
		[XmlElement("user-id")]
		public long? UserId { get; set; }

		/// <summary>
		/// The currency exchange adjustment applied to the transaction.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("currency_exchange_adjustment")]
		[XmlElement("currency-exchange-adjustment")]
		public CurrencyExchangeAdjustment CurrencyExchangeAdjustment { get; set; }
	}

	/// <summary>
	/// The authorization expiry times. Both are UTC.
	/// </summary>
	[Serializable()]
	public class ExtendedAuthorizationAttributes
	{
		/// <summary>
		/// The date and time that the standard authorization will expire. For these values, the time zone used is UTC.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("standard_authorization_expires_at")]
		[XmlElement("standard-authorization-expires-at")]
		public DateTime? StandardAuthorizationExpiresAt { get; set; }

		/// <summary>
		/// The date and time that the extended authorization will expire. For these values, the time zone used is UTC.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("extended_authorization_expires_at")]
		[XmlElement("extended-authorization-expires-at")]
		public DateTime? ExtendedAuthorizationExpiresAt { get; set; }
	}

	/// <summary>
	/// Card details reported by the gateway. The card number arrives already partly redacted, and
	/// nothing here hides it further.
	/// </summary>
	[Serializable()]
	public class PaymentDetails
	{
		/// <summary>
		/// The issuer identification number (IIN), formerly known as the bank identification number (BIN) of the customer's credit card.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_bin")]
		[XmlElement("credit-card-bin")]
		public string CreditCardBin { get; set; }

		/// <summary>
		/// The response code from the address verification system (AVS).
		/// Valid values: "A", "AE", "B", "BC", "C", "Unknown"
		/// </summary>
		[Newtonsoft.Json.JsonProperty("avs_result_code")]
		[XmlElement("avs-result-code")]
		public string AvsResultCode { get; set; }

		/// <summary>
		/// The response code from the credit card company indicating whether the customer entered the card security code, or card verification value, correctly.
		/// Valid values: "M", "N", "Unknown"
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cvv_result_code")]
		[XmlElement("cvv-result-code")]
		public string CvvResultCode { get; set; }

		/// <summary>
		/// The customer's credit card number, with most of the leading digits redacted.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_number")]
		[XmlElement("credit-card-number")]
		public string CreditCardNumber { get; set; }

		/// <summary>
		/// The name of the company who issued the customer's credit card.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_company")]
		[XmlElement("credit-card-company")]
		public string CreditCardCompany { get; set; }

		/// <summary>
		/// The name of the cardholder on the customer's credit card.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_name")]
		[XmlElement("credit-card-name")]
		public string CreditCardName { get; set; }

		/// <summary>
		/// The name of the digital wallet (e.g. ApplePay) that may have been used.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_wallet")]
		[XmlElement("credit-card-wallet")]
		public string CreditCardWallet { get; set; }

		/// <summary>
		/// The expiry month of the customer's credit card.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_expiration_month")]
		[XmlElement("credit-card-expiration-month")]
		public int? CreditCardExpirationMonth { get; set; }

		/// <summary>
		/// The expiry year of the customer's credit card.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("credit_card_expiration_year")]
		[XmlElement("credit-card-expiration-year")]
		public int? CreditCardExpirationYear { get; set; }
	}

	/// <summary>
	/// Gateway-level refund status and reference number, kept as unchecked strings.
	/// </summary>
	[Serializable()]
	public class PaymentsRefundAttributes
	{
		/// <summary>
		/// Status of the refund at the payment processing gateway level.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("status")]
		[XmlElement("status")]
		public string Status { get; set; }

		/// <summary>
		/// Unique identifier for the refund provided by the payment processing gateway.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("acquirer_reference_number")]
		[XmlElement("acquirer-reference-number")]
		public string AcquirerReferenceNumber { get; set; }
	}
}
