/*
 * One page of per-item buyer info for an order, with NextToken holding the token for the following
 * page.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrderItemsBuyerInfoList
	{
		#region Properties
		public List<OrderItemBuyerInfo> OrderItems { get; set; }
		public string NextToken { get; set; }
		public string AmazonOrderId { get; set; }
		#endregion
	}
}
