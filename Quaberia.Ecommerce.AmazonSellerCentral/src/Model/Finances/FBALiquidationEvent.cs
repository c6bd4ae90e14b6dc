using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes a liquidated FBA inventory that is sold via an Amazon-owned liquidation store.
	/// </summary>
	public class FBALiquidationEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }
		/// <summary>
		/// Gets or sets the original removal order identifier.
		/// </summary>
		/// <value>The original removal order identifier.</value>
		public string OriginalRemovalOrderId { get; set; }
		/// <summary>
		/// Gets or sets the liquidation proceeds amount.
		/// </summary>
		/// <value>The liquidation proceeds amount.</value>
		public Currency LiquidationProceedsAmount { get; set; }
		/// <summary>
		/// Gets or sets the liquidation fee amount.
		/// </summary>
		/// <value>The liquidation fee amount.</value>
		public Currency LiquidationFeeAmount { get; set; }
	}
}
