using System.Collections.Generic;
using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes a SAFETReimbursementEvent, which occurs when Amazon initiates reimbursements for SAFE-T claims.
	/// </summary>
	public class SAFETReimbursementEvent
	{
		/// <summary>
		/// Gets or sets the date the transaction was posted.
		/// </summary>
		/// <value>The posted date.</value>
		public DateTime? PostedDate { get; set; }

		/// <summary>
		/// Gets or sets the SAFET Claim Identifier.
		/// </summary>
		/// <value>The SAFET claim identifier.</value>
		public string SAFETClaimId { get; set; }

		/// <summary>
		/// Gets or sets the seller is paid by Amazon for each currency.
		/// </summary>
		/// <value>The reimbursed amount.</value>
		public Currency ReimbursedAmount { get; set; }

		/// <summary>
		/// Gets or sets the reason the seller was reimbursed. Valid values: LOST, DAMAGED, POST_REPAIR_DAMAGED.
		/// </summary>
		/// <value>The reason code.</value>
		public string ReasonCode { get; set; }

		/// <summary>
		/// Gets or sets the list of SAFET Reimbursement item
		/// </summary>
		/// <value>The SAFET Reimbursement item list.</value>
		public List<SAFETReimbursementItem> SAFETReimbursementItemList { get; set; }
	}
}
