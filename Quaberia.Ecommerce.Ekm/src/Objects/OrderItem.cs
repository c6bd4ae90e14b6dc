/*
 * One line of an order, deserialized from the order's items array, carrying pricing, tax, quantity
 * and the nested product.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class OrderItem : BaseEkmObject
	{
		[JsonProperty("item_delivery")]
		public double? ItemDelivery { get; set; }

		[JsonProperty("item_discount")]
		public double? ItemDiscount { get; set; }

		[JsonProperty("item_name")]
		public string ItemName { get; set; }

		[JsonProperty("item_options")]
		public string ItemOptions { get; set; }

		[JsonProperty("item_order_note")]
		public string ItemOrderNote { get; set; }

		[JsonProperty("item_price")]
		public double? ItemPrice { get; set; }

		[JsonProperty("item_tax")]
		public double? ItemTax { get; set; }

		/// <summary>
		/// ItemTaxId, Quantity, OriginalItemId and OrderId are non-nullable. An absent JSON key
		/// leaves them at 0, which cannot be told apart from a real zero.
		/// </summary>
		[JsonProperty("item_tax_id")]
		public int ItemTaxId { get; set; }

		[JsonProperty("item_tax_rate")]
		public double? ItemTaxRate { get; set; }

		[JsonProperty("order_number")]
		public string OrderNumber { get; set; }

		[JsonProperty("quantity")]
		public long Quantity { get; set; }

		[JsonProperty("original_item_id")]
		public long OriginalItemId { get; set; }

		[JsonProperty("order_id")]
		public long OrderId { get; set; }

		/// <summary>
		/// Nested product data uses the full Product type.
		/// </summary>
		[JsonProperty("product")]
		public Product Product { get; set; }
	}
}
