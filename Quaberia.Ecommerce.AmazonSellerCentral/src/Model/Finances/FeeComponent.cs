namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes the types and amounts of fees charged by Amazon.
	/// </summary>
	public class FeeComponent
	{
		/// <summary>
		/// Gets or sets the type of fee charged by Amazon.
		/// </summary>
		/// <value>The type of the fee.</value>
		public string FeeType { get; set; }
		/// <summary>
		/// Gets or sets the amount of the fee.
		/// </summary>
		/// <value>The fee amount.</value>
		public Currency FeeAmount { get; set; }
	}
}
