using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Reviews transaction.
	/// </summary>
	public class SellerReviewEnrollmentPaymentEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the enrollment identifier.
		/// </summary>
		/// <value>The enrollment identifier.</value>
		public string EnrollmentId { get; set; }

		/// <summary>
		/// Gets or sets the parent ASIN.
		/// </summary>
		/// <value>The parent ASIN.</value>
		public string ParentASIN { get; set; }

		/// <summary>
		/// Gets or sets the fees component.
		/// </summary>
		/// <value>The fee component.</value>
		public FeeComponent FeeComponent { get; set; }

		/// <summary>
		/// Gets or sets the charges component.
		/// </summary>
		/// <value>The charge component.</value>
		public ChargeComponent ChargeComponent { get; set; }

		/// <summary>
		/// Gets or sets the total amount
		/// </summary>
		/// <value>The total amount.</value>
		public Currency TotalAmount { get; set; }
	}
}
