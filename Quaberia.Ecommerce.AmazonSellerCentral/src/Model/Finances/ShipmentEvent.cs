using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes shipment information.
	/// </summary>
	public class ShipmentEvent
	{
		/// <summary>
		/// Gets or sets the amazon order identifier.
		/// </summary>
		/// <value>The amazon order id.</value>
		public string AmazonOrderId { get; set; }

		/// <summary>
		/// Gets or sets the seller order identifier.
		/// </summary>
		/// <value>The seller order id.</value>
		public string SellerOrderId { get; set; }

		/// <summary>
		/// Gets or sets the name of the marketplace in which the order was placed.
		/// </summary>
		/// <value>The name of the marketplace.</value>
		public string MarketplaceName { get; set; }

		/// <summary>
		/// Gets or sets the charges applied to an order.
		/// </summary>
		/// <value>The charges.</value>
		public List<ChargeComponent> OrderChargeList { get; set; }

		/// <summary>
		/// Gets or sets the Tax adjustments to an order.
		/// </summary>
		/// <value>The tax adjustments.</value>
		public List<ChargeComponent> OrderChargeAdjustmentList { get; set; }

		/// <summary>
		/// Gets or sets the fees charged to seller.
		/// </summary>
		/// <value>The fees.</value>
		public List<FeeComponent> ShipmentFeeList { get; set; }

		/// <summary>
		/// Gets or sets the shipment fee adjustments.
		/// </summary>
		/// <value>The shipment fee adjustments.</value>
		public List<FeeComponent> ShipmentFeeAdjustmentList { get; set; }

		/// <summary>
		/// Gets or sets the order fees charged to seller.
		/// </summary>
		/// <value>The order fees.</value>
		public List<FeeComponent> OrderFeeList { get; set; }

		/// <summary>
		/// Gets or sets the order fee adjustments.
		/// </summary>
		/// <value>The order fee adjustments.</value>
		public List<FeeComponent> OrderFeeAdjustmentList { get; set; }

		/// <summary>
		/// Gets or sets the direct payments made to the seller.
		/// </summary>
		/// <value>The direct payments.</value>
		public List<DirectPayment> DirectPaymentList { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets information about each item in a shipment.
		/// </summary>
		/// <value>The shipment items.</value>
		public List<ShipmentItem> ShipmentItemList { get; set; }

		/// <summary>
		/// Gets or sets the shipment item adjustments.
		/// </summary>
		/// <value>The shipment item adjustments.</value>
		public List<ShipmentItem> ShipmentItemAdjustmentList { get; set; }
	}
}
