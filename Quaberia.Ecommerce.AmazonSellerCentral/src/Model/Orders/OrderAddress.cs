/*
 * Pairs an order id with that order's shipping address.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrderAddress
	{
		#region Properties
		public string AmazonOrderId { get; set; }
		public Address ShippingAddress { get; set; }
		#endregion
	}
}
