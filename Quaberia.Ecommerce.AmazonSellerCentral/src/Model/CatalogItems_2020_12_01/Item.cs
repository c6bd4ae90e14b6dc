using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes an item.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Gets or sets the Amazon Standard Identification Number.
		/// </summary>
		/// <value>The ASIN.</value>
		public string Asin { get; set; }

		/// <summary>
		/// Gets or sets the attributes.
		/// </summary>
		/// <value>The attributes.</value>
		public ItemAttributes Attributes { get; set; }

		/// <summary>
		/// Gets or sets the identifiers.
		/// </summary>
		/// <value>The identifiers.</value>
		public List<ItemIdentifiersByMarketplace> Identifiers { get; set; }

		/// <summary>
		/// Gets or sets the images.
		/// </summary>
		/// <value>The images.</value>
		public List<ItemImagesByMarketplace> Images { get; set; }

		/// <summary>
		/// Gets or sets the product types.
		/// </summary>
		/// <value>The product types.</value>
		public List<ItemProductTypeByMarketplace> ProductTypes { get; set; }

		/// <summary>
		/// Gets or sets the sales ranks.
		/// </summary>
		/// <value>The sales ranks.</value>
		public List<ItemSalesRanksByMarketplace> SalesRanks { get; set; }

		/// <summary>
		/// Gets or sets the summaries.
		/// </summary>
		/// <value>The summaries.</value>
		public List<ItemSummaryByMarketplace> Summaries { get; set; }

		/// <summary>
		/// Gets or sets the variations.
		/// </summary>
		/// <value>The variations.</value>
		public List<ItemVariationsByMarketplace> Variations { get; set; }

		/// <summary>
		/// Gets or sets the vendor details.
		/// </summary>
		/// <value>The vendor details.</value>
		public List<ItemVendorDetailsByMarketplace> VendorDetails { get; set; }
	}
}
