namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes information about a direct payment to a seller.
	/// </summary>
	public class DirectPayment
	{
		/// <summary>
		/// Gets or sets the direct payment type.
		/// </summary>
		/// <value>The type of the direct payment.</value>
		public string DirectPaymentType { get; set; }

		/// <summary>
		/// Gets or sets the currency.
		/// </summary>
		/// <value>The direct payment amount.</value>
		public Currency DirectPaymentAmount { get; set; }
	}
}
