using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;

	/// <summary>
	/// Describes the relationship of an item with other items in the Amazon catalog in a marketplace.
	/// </summary>
	public class ItemVariationsByMarketplace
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
			// A missing identifier reads as NONE, and only non-null strings are converted. The
			// enum is computed on each read from MarketplaceId, which is the only serialized
			// member.
			get { return MarketplaceId == null ? MarketplaceEnum.Unknown : MarketplaceId.ToMarketplaceEnum(); }
			// Assigning the enum replaces the stored identifier with the ToMarketplaceId result,
			// so both properties always describe the same marketplace.
			set { MarketplaceId = value.ToMarketplaceId(); }
		}

		/// <summary>
		/// Gets or sets the variation type.
		/// </summary>
		/// <value>The type of the variation.</value>
		public VariationTypeEnum VariationType { get; set; }

		/// <summary>
		/// Gets or sets a list of ASINs.
		/// In cases where VariationType is CHILD, this list contains the parent ASINs of the item. In cases where VariationType is PARENT, this list contains the child ASINs of the child ITEM.
		/// </summary>
		/// <value>The asins.</value>
		[XmlArrayItem("Asin")]
		public List<string> Asins { get; set; }

		/// <summary>
		/// Enum VariationTypeEnum for VariationType
		/// </summary>
		public enum VariationTypeEnum
		{
			/// <summary>
			/// Enum PARENT for value: PARENT
			/// </summary>
			PARENT = 1,

			/// <summary>
			/// Enum CHILD for value: CHILD
			/// </summary>
			CHILD = 2
		}
	}
}
