/*
 * Binds the JSON "orders" array to Orders and exposes that list through the base Values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Shopify.Model
{
	public class OrderListResponse: BaseListResponse<Order>
	{
		/// <summary>
		/// Orders
		/// </summary>
		[JsonProperty("orders")]
		public List<Order> Orders { get; set; }

		/// <summary>
		/// Null when the payload has no "orders" key.
		/// </summary>
		public override IEnumerable<Order> Values => this.Orders;
	}
}
