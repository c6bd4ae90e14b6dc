/*
 * One page of orders with its paging token and the LastUpdatedBefore and CreatedBefore bounds, all
 * kept as strings.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrdersList
	{
		#region Properties
		public List<Order> Orders { get; set; }
		public string NextToken { get; set; }
		public string LastUpdatedBefore { get; set; }
		public string CreatedBefore { get; set; }
		#endregion
	}
}
