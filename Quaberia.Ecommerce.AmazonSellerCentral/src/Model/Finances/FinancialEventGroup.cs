using System;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes information about a financial event group.
	/// </summary>
	public class FinancialEventGroup
	{
		/// <summary>
		/// Gets or sets the financial event group id.
		/// </summary>
		/// <value>The financial event group id.</value>
		public string FinancialEventGroupId { get; set; }

		/// <summary>
		/// Gets or sets the processing status.
		/// </summary>
		/// <value>The processing status.</value>
		public string ProcessingStatus { get; set; }

		/// <summary>
		/// Gets or sets the fund transfer status.
		/// </summary>
		/// <value>The fund transfer status.</value>
		public string FundTransferStatus { get; set; }

		/// <summary>
		/// Gets or sets the original total.
		/// </summary>
		/// <value>The original total.</value>
		public Currency OriginalTotal { get; set; }

		/// <summary>
		/// Gets or sets the converted total.
		/// </summary>
		/// <value>The converted total.</value>
		public Currency ConvertedTotal { get; set; }

		/// <summary>
		/// Gets or sets the fund transfer date.
		/// </summary>
		/// <value>The fund transfer date.</value>
		public DateTime? FundTransferDate { get; set; }

		/// <summary>
		/// Gets or sets the trace id.
		/// </summary>
		/// <value>The trace id.</value>
		public string TraceId { get; set; }

		/// <summary>
		/// Gets or sets the tail of the bank account associated with the group of financial events.
		/// </summary>
		/// <value>The account tail.</value>
		public string AccountTail { get; set; }

		/// <summary>
		/// Gets or sets the beginning balance.
		/// </summary>
		/// <value>The beginning balance.</value>
		public Currency BeginningBalance { get; set; }

		/// <summary>
		/// Gets or sets the beginning date of the financial event group.
		/// </summary>
		/// <value>The financial event group start.</value>
		public DateTime? FinancialEventGroupStart { get; set; }

		/// <summary>
		/// Gets or sets the ending date of the financial event group.
		/// </summary>
		/// <value>The financial event group end.</value>
		public DateTime? FinancialEventGroupEnd { get; set; }
	}
}
