using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// One refund on an order, with its duties, adjustments, refunded line items and money
    /// transactions. Every collection stays null when the JSON omits it, so callers must check each
    /// one before iterating. The hyphenated XML names and the singular item names must stay stable
    /// for the systems that read this XML.
    /// </summary>
    [Serializable()]
    public class Refund : BaseShopifyObject
    {
		/// <summary>
		/// The date and time (ISO 8601 format) when the refund was created.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("created_at")]
		[XmlElement("created-at")]
		public DateTime? CreatedAt { get; set; }

		/// <summary>
		/// A list of transactions txat exchange merchandise between a merchant and a customer. (Order discounts are not included in refunded orders.)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("duties")]
		[XmlArray("duties")]
		[XmlArrayItem("duty")]
		public Duty[] Duties { get; set; }

		/// <summary>
		/// An optional note attached to the refund.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("note")]
		[XmlElement("note")]
		public string Note { get; set; }

		/// <summary>
		/// A collection of metadata about any order level adjustments that were made.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("order_adjustments")]
		[XmlArray("order-adjustments")]
		[XmlArrayItem("order-adjustment")]
		public OrderAdjustment[] OrderAdjustments { get; set; }

		/// <summary>
		/// The ID of the order that the refund belongs to.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("order_id")]
		[XmlElement("order-id")]
		public long? OrderId { get; set; }

		/// <summary>
		/// The date and time (ISO 8601 format) when the refund was imported.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("processed_at")]
		[XmlElement("processed-at")]
		public DateTime? ProcessedAt { get; set; }

		/// <summary>
		/// The amount of imported duties that should be refunded to the customer.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refund_duties")]
		[XmlArray("refund-duties")]
		[XmlArrayItem("refund-duty")]
		public RefundDuty[] RefundDuties { get; set; }

		/// <summary>
		/// A list of the line items being refunded in the refund.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refund_line_items")]
		[XmlArray("refund-line-items")]
		[XmlArrayItem("refund-line-item")]
		public RefundLineItem[] RefundLineItems { get; set; }

		/// <summary>
		/// Each refund has a corresponding transactions resource that breaks down the applicable transactions. This resource is valid only on refunds where transactions were created. Refunds don't require new transactions and side transactions can't be created in some countries.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("transactions")]
		[XmlArray("transactions")]
		[XmlArrayItem("transaction")]
		public Transaction[] Transactions { get; set; }

		/// <summary>
		/// The ID of the user that created the refund.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("user_id")]
		[XmlElement("user-id")]
		public long? UserId { get; set; }
	}

	/// <summary>
	/// One refunded duty, with its amount in shop and presentment currency.
	/// </summary>
	[Serializable()]
	public class Duty
	{
		/// <summary>
		/// The XML name uses an underscore ("duty_id"), unlike the hyphenated names elsewhere. Keep
		/// it unchanged for XML readers that already depend on it.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("duty_id")]
		[XmlElement("duty_id")]
		public long? DutyId { get; set; }

		/// <summary>
		/// Holds the refunded amount in both currencies. It may be null if the JSON omits it.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount_set")]
		[XmlElement("amount-set")]
		public PriceSet AmountSet { get; set; }
	}

	/// <summary>
	/// An order-level adjustment made by a refund. Amount and TaxAmount are plain decimals, while
	/// the *Set members hold the same values split into shop and presentment currency.
	/// </summary>
	[Serializable()]
	public class OrderAdjustment
	{
		/// <summary>
		/// The ID for the order adjustment.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("id")]
		[XmlElement("id")]
		public long? Id { get; set; }

		/// <summary>
		/// The ID of the order that the order adjustment is attached to.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("order_id")]
		[XmlElement("order-id")]
		public long? OrderId { get; set; }

		/// <summary>
		/// The ID of the refund that the order adjustment is attached to.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refund_id")]
		[XmlElement("refund-id")]
		public long? RefundId { get; set; }

		/// <summary>
		/// The amount that has been refunded as a part of this adjustment.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount")]
		[XmlElement("amount")]
		public decimal? Amount { get; set; }

		/// <summary>
		/// The portion of the amount that has been refunded that is applied to the tax amount.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("tax_amount")]
		[XmlElement("tax-amount")]
		public decimal? TaxAmount { get; set; }

		/// <summary>
		/// The kind of order adjustment.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("kind")]
		[XmlElement("kind")]
		public string Kind { get; set; }

		/// <summary>
		/// The reason for the order adjustment.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("reason")]
		[XmlElement("reason")]
		public string Reason { get; set; }

		/// <summary>
		/// PriceSet object has the following properties that shows a shop and presentment currencies for Order, Refund and Calculated Order
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount_set")]
		[XmlElement("amount-set")]
		public PriceSet AmountSet { get; set; }
		
		/// <summary>
		/// PriceSet object has the following properties that shows a shop and presentment currencies for Order, Refund and Calculated Order
		/// </summary>
		[Newtonsoft.Json.JsonProperty("tax_amount_set")]
		[XmlElement("tax-amount-set")]
		public PriceSet TaxAmountSet { get; set; }
	}

	/// <summary>
	/// Says how the refund amount is worked out for one duty. RefundType is kept as an unchecked
	/// string.
	/// </summary>
	[Serializable()]
	public class RefundDuty
	{
		/// <summary>
		/// The ID of the duty associated with the refund.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("duty_id")]
		[XmlElement("duty_id")]
		public long? DutyId { get; set; }

		/// <summary>
		/// Whether the import duty is refundable based on the refund line item refund type.
		/// Valid values:
		/// MERCHANDISE：The import duty amount is calculated based on the quantities of merchandise being refunded.
		/// SHIPPING：The import duty amount is calculated based on the shipping costs that were included in shipping refund line items.
		/// SHIPPING_AND_MERCHANDISE：The import duty amount is calculated based on the quantities of merchandise being refunded and the shipping costs that were included in shipping refund line items.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refund_type")]
		[XmlElement("refund-type")]
		public string RefundType { get; set; }
	}

	/// <summary>
	/// One refunded order line. LineItem may be null even when LineItemId is set, so use the ID
	/// when matching lines. Quantity counts units, and Subtotal excludes discounts, shipping and
	/// taxes.
	/// </summary>
	[Serializable()]
	public class RefundLineItem
	{
		/// <summary>
		/// The ID of the refund line item.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("id")]
		[XmlElement("id")]
		public long? Id { get; set; }

		/// <summary>
		/// The order line item being refunded.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("line_item")]
		[XmlElement("line-item")]
		public OrderLineItem LineItem { get; set; }

		/// <summary>
		/// The ID of the order line item being refunded.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("line_item_id")]
		[XmlElement("line-item-id")]
		public long? LineItemId { get; set; }

		/// <summary>
		/// The number of line items being refunded.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("quantity")]
		[XmlElement("quantity")]
		public int? Quantity { get; set; }

		/// <summary>
		/// Whether the refunded line item will be returned to the inventory.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("restock_type")]
		[XmlElement("restock-type")]
		public string RestockType { get; set; }

		/// <summary>
		/// The ID of the location that the refunded line item will be returned to.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("location_id")]
		[XmlElement("location-id")]
		public long? LocationId { get; set; }

		/// <summary>
		/// The value of the line item being refunded, not including any discounts, shipping or taxes.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("subtotal")]
		[XmlElement("subtotal")]
		public decimal? Subtotal { get; set; }

		/// <summary>
		/// The sum of taxes applied to the refunded line item.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("total_tax")]
		[XmlElement("total-tax")]
		public decimal? TotalTax { get; set; }

		/// <summary>
		/// PriceSet object has the following properties that shows a shop and presentment currencies for Order, Refund and Calculated Order
		/// </summary>
		[Newtonsoft.Json.JsonProperty("subtotal_set")]
		[XmlElement("subtotal-set")]
		public PriceSet SubtotalSet { get; set; }
		
		/// <summary>
		/// PriceSet object has the following properties that shows a shop and presentment currencies for Order, Refund and Calculated Order
		/// </summary>
		[Newtonsoft.Json.JsonProperty("total_tax_set")]
		[XmlElement("total-tax-set")]
		public PriceSet TotalTaxSet { get; set; }
	}
}
