/*
 * Points granted for an item: their count and their Money value.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class PointsGrantedDetail
	{
		#region Properties
		public int? PointsNumber { get; set; }
		public Money PointsMonetaryValue { get; set; }
		#endregion
	}
}
