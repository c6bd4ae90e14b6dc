using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Coupon transaction.
	/// </summary>
	public class CouponPaymentEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier of the coupon.
		/// </summary>
		/// <value>The coupon identifier.</value>
		public string CouponId { get; set; }

		/// <summary>
		/// Gets or sets the seller specified description for this coupon.
		/// </summary>
		/// <value>The seller coupon description.</value>
		public string SellerCouponDescription { get; set; }

		/// <summary>
		/// Gets or sets the number of times that the customer clipped or redeemed this coupon offered by the seller.
		/// </summary>
		/// <value>The clip or redemption count.</value>
		public long? ClipOrRedemptionCount { get; set; }

		/// <summary>
		/// Gets or sets the payment event identifier.
		/// </summary>
		/// <value>The payment event identifier.</value>
		public string PaymentEventId { get; set; }

		/// <summary>
		/// Gets or sets the fees related to the coupon.
		/// </summary>
		/// <value>The fee component.</value>
		public FeeComponent FeeComponent { get; set; }

		/// <summary>
		/// Gets or sets the charges related to the coupon.
		/// </summary>
		/// <value>The charge component.</value>
		public ChargeComponent ChargeComponent { get; set; }

		/// <summary>
		/// Gets or sets the total charged to, or paid to, the seller in the currency for the marketplace in which the transaction occurred.
		/// </summary>
		/// <value>The total amount.</value>
		public Currency TotalAmount { get; set; }
	}
}
