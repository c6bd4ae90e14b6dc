using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to a DebtRecovery transaction.
	/// </summary>
	public class DebtRecoveryEvent
	{
		/// <summary>
		/// Gets or sets the debt recovery type value - DEBT or CHARGEBACK.
		/// </summary>
		/// <value>The type of the debt recovery.</value>
		public string DebtRecoveryType { get; set; }

		/// <summary>
		/// Gets or sets the The recovery amount.
		/// </summary>
		/// <value>The amount of the recovery.</value>
		public Currency RecoveryAmount { get; set; }

		/// <summary>
		/// Gets or sets the over payment credit amount.
		/// </summary>
		/// <value>The over payment credit.</value>
		public Currency OverPaymentCredit { get; set; }

		/// <summary>
		/// Gets or sets the debt recovery item list.
		/// </summary>
		/// <value>The debt recovery item list.</value>
		public List<DebtRecoveryItem> DebtRecoveryItemList { get; set; }

		/// <summary>
		/// Gets or sets the charge instrument list.
		/// </summary>
		/// <value>The charge instrument list.</value>
		public List<ChargeInstrument> ChargeInstrumentList { get; set; }
	}
}
