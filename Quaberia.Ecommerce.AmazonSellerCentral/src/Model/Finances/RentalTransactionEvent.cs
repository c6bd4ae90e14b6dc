using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a Rental transaction.
	/// </summary>
	public class RentalTransactionEvent
	{
		/// <summary>
		/// Gets or sets the amazon order identifier.
		/// </summary>
		/// <value>The amazon order identifier.</value>
		public string AmazonOrderId { get; set; }

		/// <summary>
		/// Gets or sets the type of rental event.
		/// </summary>
		/// <value>The type of the rental event.</value>
		public string RentalEventType { get; set; }

		/// <summary>
		/// Gets or sets the number of days by which the rental period was extended.
		/// </summary>
		/// <value>The length of the extension.</value>
		public int? ExtensionLength { get; set; }

		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the rental charges.
		/// </summary>
		/// <value>The rental charge list.</value>
		public List<ChargeComponent> RentalChargeList { get; set; }

		/// <summary>
		/// Gets or sets the rental fees charged to the seller.
		/// </summary>
		/// <value>The rental fee list.</value>
		public List<FeeComponent> RentalFeeList { get; set; }

		/// <summary>
		/// Gets or sets the name of the marketplace.
		/// </summary>
		/// <value>The name of the marketplace.</value>
		public string MarketplaceName { get; set; }

		/// <summary>
		/// Gets or sets the initial value for each currency to determine the amount that should be reimbursed.
		/// </summary>
		/// <value>The rental initial value.</value>
		public Currency RentalInitialValue { get; set; }

		/// <summary>
		/// Gets or sets the reimbursement amount in each currency.
		/// </summary>
		/// <value>The rental reimbursement.</value>
		public Currency RentalReimbursement { get; set; }

		/// <summary>
		/// Gets or sets the list of taxes withheld.
		/// </summary>
		/// <value>The rental tax withheld list.</value>
		public List<TaxWithheldComponent> RentalTaxWithheldList { get; set; }
	}
}
