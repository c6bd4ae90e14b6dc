/*
 * Pairs a Money payment amount with the method used for it.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class PaymentExecutionDetailItem
	{
		#region Properties
		public Money Payment { get; set; }
		public string PaymentMethod { get; set; }
		#endregion
	}
}
