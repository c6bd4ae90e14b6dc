/*
 * One page of order items for an order, with NextToken holding the next page's token.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrderItemsList
	{
		#region Properties
		public List<OrderItem> OrderItems { get; set; }
		public string NextToken { get; set; }
		public string AmazonOrderId { get; set; }
		#endregion
	}
}
