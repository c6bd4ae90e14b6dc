using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes identifiers for an item in a specific marketplace.
	/// </summary>
	public class ItemIdentifiersByMarketplace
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
			// Null maps to NONE so that an absent marketplace reads as NONE and ToMarketplaceEnum
			// never receives null.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// Setting the enum stores the converted identifier in MarketplaceId, the only
			// serialized form.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets a list of identifiers for an item in a specific marketplace.
		/// </summary>
		/// <value>The identifiers.</value>
		public List<ItemIdentifier> Identifiers { get; set; }
	}
}
