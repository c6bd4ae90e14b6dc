using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes the product type of an item in a specific marketplace.
	/// </summary>
	public class ItemProductTypeByMarketplace
	{
		/// <summary>
		/// Gets or sets the marketplace identifier.
		/// </summary>
		/// <value>The marketplace identifier.</value>
		public string MarketplaceId { get; set; }

		/// <summary>
		/// Gets or sets the marketplace enumeration.
		/// </summary>
		/// <value>The marketplace enumeration.</value>
		[JsonIgnore]
		public MarketplaceEnum Marketplace
		{
			// An absent identifier reads as NONE. Only non-null strings reach ToMarketplaceEnum.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// Assigning the enum rewrites MarketplaceId, the field that is actually serialized.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets the Amazon product type of the Catalog Item.
		/// </summary>
		/// <value>The type of the product.</value>
		public string ProductType { get; set; }
	}
}
