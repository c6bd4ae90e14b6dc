using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes item shipment.
	/// </summary>
	public class ShipmentItem
	{
		/// <summary>
		/// Gets or sets the seller SKU.
		/// </summary>
		/// <value>The seller SKU.</value>
		public string SellerSKU { get; set; }

		/// <summary>
		/// Gets or sets the order item identifier.
		/// </summary>
		/// <value>The order item identifier.</value>
		public string OrderItemId { get; set; }

		/// <summary>
		/// Gets or sets the order adjustment item identifier.
		/// </summary>
		/// <value>The order adjustment item identifier.</value>
		public string OrderAdjustmentItemId { get; set; }

		/// <summary>
		/// Gets or sets the quantity shipped.
		/// </summary>
		/// <value>The quantity shipped.</value>
		public int? QuantityShipped { get; set; }

		/// <summary>
		/// Gets or sets the item charges.
		/// </summary>
		/// <value>The item charges.</value>
		public List<ChargeComponent> ItemChargeList { get; set; }

		/// <summary>
		/// Gets or sets the item charge adjustments.
		/// </summary>
		/// <value>The item charge adjustments.</value>
		public List<ChargeComponent> ItemChargeAdjustmentList { get; set; }

		/// <summary>
		/// Gets or sets the item fees.
		/// </summary>
		/// <value>The item fees.</value>
		public List<FeeComponent> ItemFeeList { get; set; }

		/// <summary>
		/// Gets or sets the item fee adjustments.
		/// </summary>
		/// <value>The item fee adjustments.</value>
		public List<FeeComponent> ItemFeeAdjustmentList { get; set; }

		/// <summary>
		/// Gets or sets the item tax withhelds.
		/// </summary>
		/// <value>The item tax withheld list.</value>
		public List<TaxWithheldComponent> ItemTaxWithheldList { get; set; }

		/// <summary>
		/// Gets or sets the list of promotions.
		/// </summary>
		/// <value>The promotion list.</value>
		public List<Promotion> PromotionList { get; set; }

		/// <summary>
		/// Gets or sets the list of promotion adjustments.
		/// </summary>
		/// <value>The promotion adjustment list.</value>
		public List<Promotion> PromotionAdjustmentList { get; set; }

		/// <summary>
		/// Gets or sets the cost of the points granted by the seller.
		/// </summary>
		/// <value>The cost of points granted.</value>
		public Currency CostOfPointsGranted { get; set; }

		/// <summary>
		/// Gets or sets the cost of the points granted by the seller that were returned to you.
		/// </summary>
		/// <value>The cost of points returned.</value>
		public Currency CostOfPointsReturned { get; set; }
	}
}
