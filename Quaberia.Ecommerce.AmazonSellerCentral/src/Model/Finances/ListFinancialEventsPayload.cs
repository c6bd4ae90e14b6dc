namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes information about a list of financial events.
	/// </summary>
	public class ListFinancialEventsPayload
	{
		/// <summary>
		/// Gets or sets the next token.
		/// </summary>
		/// <value>The next token.</value>
		public string NextToken { get; set; }

		/// <summary>
		/// Gets or sets information about financial events that occurred during a specified date range
		/// </summary>
		/// <value>The financial events.</value>
		public FinancialEvents FinancialEvents { get; set; }
	}
}
