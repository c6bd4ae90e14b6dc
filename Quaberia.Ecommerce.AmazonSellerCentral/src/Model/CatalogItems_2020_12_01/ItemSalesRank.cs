namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	/// <summary>
	/// Describes a sales rank.
	/// </summary>
	public class ItemSalesRank
	{
		/// <summary>
		/// Gets or sets the display group that the item rank belongs to. Display groups are analogous to category trees, with one tree per website domain.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the link to the Amazon browse node leading to the item rank.
		/// </summary>
		/// <value>The link.</value>
		public string Link { get; set; }

		/// <summary>
		/// Gets or sets the sales rank of the item within the display group specified by the Title.
		/// </summary>
		/// <value>The rank.</value>
		public int? Rank { get; set; }
	}
}
