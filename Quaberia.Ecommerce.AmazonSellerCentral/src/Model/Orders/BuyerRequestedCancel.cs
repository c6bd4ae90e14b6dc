/*
 * Flags whether the buyer asked to cancel, with the reason as text.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class BuyerRequestedCancel
	{
		#region Properties
		public bool? IsBuyerRequestedCancel { get; set; }
		public string BuyerCancelReason { get; set; } // enum
		#endregion
	}
}
