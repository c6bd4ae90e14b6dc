namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes a the charge instrumnent associated with a transaction.
	/// </summary>
	public class ChargeInstrument
	{
		/// <summary>
		/// Gets or sets the description of the charge instrument.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the tail of the charge instrument.
		/// </summary>
		/// <value>The tail.</value>
		public string Tail { get; set; }

		/// <summary>
		/// Gets or sets the amount charged against the charge instrument.
		/// </summary>
		/// <value>The amount.</value>
		public Currency Amount { get; set; }
	}
}
