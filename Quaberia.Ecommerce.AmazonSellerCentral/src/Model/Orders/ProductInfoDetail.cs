/*
 * Holds the number of items in a product, or null when absent.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class ProductInfoDetail
	{
		#region Properties
		public int? NumberOfItems { get; set; }
		#endregion
	}
}
