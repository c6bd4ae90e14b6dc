using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes the summary information about an item in an Amazon marketplace.
	/// </summary>
	public class ItemSummaryByMarketplace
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
			// The getter is guarded so that a summary with no marketplace identifier reads as NONE
			// rather than passing null into ToMarketplaceEnum. An empty string is not caught by
			// this check. Because the property is JsonIgnore, deserialization fills only
			// MarketplaceId, and this view is computed on every read.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// Setting the enum overwrites MarketplaceId. Code that sets both properties keeps
			// whichever was assigned last.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets the brand name of an Item in the Amazon catalog.
		/// </summary>
		/// <value>The name of the brand.</value>
		public string BrandName { get; set; }

		/// <summary>
		/// Gets or sets the browse classification identifier.
		/// This property is provided for transition purposes only. Use it only as directed in the Browse Tree Guide.
		/// </summary>
		/// <value>The browse node.</value>
		public string BrowseNode { get; set; }

		/// <summary>
		/// Gets or sets the color of an item in the Amazon catalog.
		/// This property is provided for transition purposes only. Use it only as directed in the Browse Tree Guide.
		/// </summary>
		/// <value>The name of the color.</value>
		public string ColorName { get; set; }

		/// <summary>
		/// Gets or sets the name of the Item.
		/// This property is provided for transition purposes only. Use it only as directed in the Browse Tree Guide.
		/// </summary>
		/// <value>The name of the item.</value>
		public string ItemName { get; set; }

		/// <summary>
		/// Gets or sets the name of the Manufacturer.
		/// This property is provided for transition purposes only. Use it only as directed in the Browse Tree Guide.
		/// </summary>
		/// <value>The name of the manufacturer.</value>
		public string Manufacturer { get; set; }

		/// <summary>
		/// Gets or sets the model number of an item.
		/// </summary>
		/// <value>The number of the model.</value>
		public string ModelNumber { get; set; }

		/// <summary>
		/// Gets or sets the size of an item in the Amazon catalog.
		/// This property is provided for transition purposes only. Use it only as directed in the Browse Tree Guide.
		/// </summary>
		/// <value>The name of the size.</value>
		public string SizeName { get; set; }

		/// <summary>
		/// Gets or sets the style name of an item in the Amazon catalog.
		/// Use this property to distinguish between items that have the same brand name and item name,
		/// but have differences in the style, such as design elements or embellishments of the item.
		/// </summary>
		/// <value>The name of the style.</value>
		public string StyleName { get; set; }
	}
}
