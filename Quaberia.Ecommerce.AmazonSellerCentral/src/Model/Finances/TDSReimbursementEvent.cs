using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to the TDS Reimbursement event. The TDS Reimbursement event originates when Amazon initiates a TDS reimbursement.
	/// </summary>
	public class TDSReimbursementEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the TDS order identifier.
		/// </summary>
		/// <value>The TDS order identifier.</value>
		public string TdsOrderId { get; set; }

		/// <summary>
		/// Gets or sets the amount of TDS Reimbursement.
		/// </summary>
		/// <value>The reimbursed amount.</value>
		public Currency ReimbursedAmount { get; set; }
	}
}
