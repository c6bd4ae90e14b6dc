namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to the Loan Serivicng transaction.
	/// </summary>
	public class LoanServicingEvent
	{
		/// <summary>
		/// Gets or sets the loan amount.
		/// </summary>
		/// <value>The loan amount.</value>
		public Currency LoanAmount { get; set; }

		/// <summary>
		/// Gets or sets the source business event type. Valid values: GenerationBusinessEvent.
		/// </summary>
		/// <value>The source business event type.</value>
		public string SourceBusinessEventType { get; set; }
	}
}
