/*
 * Binds the JSON "order" object and returns that same instance as Value.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
	public class OrderResponse: BaseObjectResponse<Order>
	{
		/// <summary>
		/// Order
		/// </summary>
		[JsonProperty("order")]
		public Order Order { get; set; }

		public override Order Value => this.Order;
	}
}
