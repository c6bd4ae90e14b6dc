using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes the sales ranks of an item in a marketplace.
	/// </summary>
	public class ItemSalesRanksByMarketplace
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
			// Null MarketplaceId gives NONE without calling the conversion. Marketplace is
			// JsonIgnore, so this getter never affects the JSON.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// The enum holds no state and stores through MarketplaceId by way of ToMarketplaceId.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets a list of ItemSalesRank sections for an item in a specific marketplace.
		/// </summary>
		/// <value>The ranks.</value>
		[XmlArrayItem("Rank")]
		public List<ItemSalesRank> Ranks { get; set; }
	}
}
