/*
 * Carries the URL of a buyer's customization for an order item.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class BuyerCustomizedInfoDetail
	{
		#region Properties
		public string CustomizedURL { get; set; }
		#endregion
	}
}
