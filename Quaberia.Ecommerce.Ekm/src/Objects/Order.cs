/*
 * An order record as exchanged in JSON, with line items, customer details and a shipping address.
 * It names itself by order number in messages and reports LastUpdated as its modified date.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.Ekm.Interfaces;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class Order : BaseEkmObject, IHasFriendlyIdentifier
	{
		/// <summary>
		/// UpdateOrderStatuses searches on OrderNumber to find the order's Id.
		/// </summary>
		[JsonProperty("order_number")]
		public string OrderNumber { get; set; }
		[JsonProperty("order_date")]
		public DateTime? OrderDate { get; set; }
		[JsonProperty("is_confirmed")]
		public bool? IsConfirmed { get; set; }
		[JsonProperty("sub_total")]
		public double? SubTotal { get; set; }
		[JsonProperty("total_delivery")]
		public double? TotalDelivery { get; set; }
		[JsonProperty("total_tax")]
		public double? TotalTax { get; set; }
		[JsonProperty("total_cost")]
		public double? TotalCost { get; set; }
		/// <summary>
		/// Status is the only field UpdateOrderStatuses requires, and the only order field it
		/// sends.
		/// </summary>
		[JsonProperty("status")]
		public string Status { get; set; }
		[JsonProperty("delivery_method")]
		public string DeliveryMethod { get; set; }
		[JsonProperty("transaction_id")]
		public string TransactionId { get; set; }
		[JsonProperty("transaction_status")]
		public string TransactionStatus { get; set; }
		[JsonProperty("order_type")]
		public string OrderType { get; set; }
		[JsonProperty("use_shipping_address")]
		public bool? UseShippingAddress { get; set; }
		[JsonProperty("shipping_address")]
		public CustomerAddress ShippingAddress { get; set; }
		[JsonProperty("internal_notes")]
		public string InternalNotes { get; set; }
		[JsonProperty("customer_facing_notes")]
		public string CustomerFacingNotes { get; set; }
		[JsonProperty("emailed")]
		public bool? Emailed { get; set; }
		/// <summary>
		/// Discounts and CustomFields are held as plain strings, not parsed structures.
		/// </summary>
		[JsonProperty("discounts")]
		public string Discounts { get; set; }
		[JsonProperty("discounts_total")]
		public double? DiscountsTotal { get; set; }
		[JsonProperty("shipping_company")]
		public string ShippingCompany { get; set; }
		[JsonProperty("ip_address")]
		public string IpAddress { get; set; }
		[JsonProperty("guid")]
		public string Guid { get; set; }
		[JsonProperty("payment_status")]
		public string PaymentStatus { get; set; }
		[JsonProperty("last_updated")]
		public DateTime? LastUpdated { get; set; }
		[JsonProperty("items")]
		public List<OrderItem> Items { get; set; }
		[JsonProperty("customer_details")]
		public OrderCustomerDetails CustomerDetails { get; set; }
		[JsonProperty("custom_fields")]
		public string CustomFields { get; set; }

		/// <summary>
		/// Returns null when OrderNumber is null or empty, so callers must handle a missing label.
		/// For example, "A123" gives "order with OrderNumber A123".
		/// </summary>
		public string GetFriendlyRecordIdentifier()
		{
			if (!string.IsNullOrEmpty(OrderNumber))
			{
				return $"order with OrderNumber {OrderNumber}";
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// LastUpdated serves as the modification date; OrderDate is not used for it.
		/// </summary>
		public override DateTime? GetModifiedDate()
		{
			return LastUpdated;
		}
	}
}
