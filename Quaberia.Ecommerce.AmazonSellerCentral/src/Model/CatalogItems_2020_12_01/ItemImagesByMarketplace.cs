using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes the images for an item in a specific marketplace.
	/// </summary>
	public class ItemImagesByMarketplace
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
			// When MarketplaceId is absent, the getter returns NONE and does not call the
			// conversion. Only the string field is written to JSON.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// The enum is a write-through view, so assigning it replaces MarketplaceId with the
			// converted identifier.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets a list of ItemImages sections for an item in a specific marketplace.
		/// </summary>
		/// <value>The images.</value>
		[XmlArrayItem("Image")]
		public List<ItemImage> Images { get; set; }
	}
}
