namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes a promotion applied to an order item.
	/// </summary>
	public class Promotion
	{
		/// <summary>
		/// Gets or sets the promotion type.
		/// </summary>
		/// <value>The type of the promotion.</value>
		public string PromotionType { get; set; }

		/// <summary>
		/// Gets or sets the promotion identifier.
		/// </summary>
		/// <value>The promotion identifier.</value>
		public string PromotionId { get; set; }

		/// <summary>
		/// Gets or sets the promotion amount.
		/// </summary>
		/// <value>The promotion amount.</value>
		public Currency PromotionAmount { get; set; }
	}
}
