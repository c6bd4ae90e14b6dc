/*
 * Links an order item to another order through a named association type.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class AssociatedItem
	{
		#region Properties
		public string OrderId { get; set; }
		public string OrderItemId { get; set; }
		public string AssociationType { get; set; }
		#endregion
	}
}
