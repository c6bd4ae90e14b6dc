using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Deal transaction.
	/// </summary>
	public class SellerDealPaymentEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the deal identifier.
		/// </summary>
		/// <value>The deal identifier.</value>
		public string DealId { get; set; }

		/// <summary>
		/// Gets or sets the deal description.
		/// </summary>
		/// <value>The deal description.</value>
		public string DealDescription { get; set; }

		/// <summary>
		/// Gets or sets the event type.
		/// </summary>
		/// <value>The type of the event.</value>
		public string EventType { get; set; }

		/// <summary>
		/// Gets or sets the fee type.
		/// </summary>
		/// <value>The type of the fee.</value>
		public string FeeType { get; set; }

		/// <summary>
		/// Gets or sets the fee amount.
		/// </summary>
		/// <value>The fee amount.</value>
		public Currency FeeAmount { get; set; }

		/// <summary>
		/// Gets or sets the tax amount.
		/// </summary>
		/// <value>The tax amount.</value>
		public Currency TaxAmount { get; set; }

		/// <summary>
		/// Gets or sets the total amount.
		/// </summary>
		/// <value>The total amount.</value>
		public Currency TotalAmount { get; set; }
	}
}
