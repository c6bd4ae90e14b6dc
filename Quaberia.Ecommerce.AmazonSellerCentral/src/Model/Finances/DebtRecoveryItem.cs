using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes one debt recovery tranctions item.
	/// </summary>
	public class DebtRecoveryItem
	{
		/// <summary>
		/// Gets or sets the The recovery amount.
		/// </summary>
		/// <value>The amount of the recovery.</value>
		public Currency RecoveryAmount { get; set; }

		/// <summary>
		/// Gets or sets the orignial amount.
		/// </summary>
		/// <value>The original amount.</value>
		public Currency OriginalAmount { get; set; }

		/// <summary>
		/// Gets or sets the The begin date of the debt recovery item.
		/// </summary>
		/// <value>The group begin date.</value>
		public DateTime? GroupBeginDate { get; set; }

		/// <summary>
		/// Gets or sets the The end date of the debt recovery item.
		/// </summary>
		/// <value>The group end date.</value>
		public DateTime? GroupEndDate { get; set; }
	}
}
