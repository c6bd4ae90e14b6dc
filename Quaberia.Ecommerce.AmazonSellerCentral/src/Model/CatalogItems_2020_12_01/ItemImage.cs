using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.CatalogItems_2020_12_01
{
	using Quaberia.Ecommerce.AmazonSpApi.Objects;
	using Newtonsoft.Json;

	/// <summary>
	/// Describes the image of an item. This could be the primary image used in the catalog, or an alternative image that is available for selection. Images are identified by their URL.
	/// </summary>
	public class ItemImage
	{
		/// <summary>
		/// Gets or sets the variant of this image. For example, MAIN, PT01, PT02, SWCH.
		/// </summary>
		/// <value>The variant.</value>
		/// <remarks>Valid values: MAIN, PT01, PT02, PT03, PT04, PT05, PT06, PT07, PT08, SWCH.</remarks>
		public VariantEnum Variant { get; set; }

		/// <summary>
		/// Gets or sets the URL for the image.
		/// </summary>
		/// <value>The link to image.</value>
		public string Link { get; set; }

		/// <summary>
		/// Gets or sets the height of the image in pixels.
		/// </summary>
		/// <value>The height.</value>
		public int? Height { get; set; }

		/// <summary>
		/// Gets or sets the width of the image in pixels.
		/// </summary>
		/// <value>The width.</value>
		public int? Width { get; set; }

		/// <summary>
		/// Enum VariantEnum for variant.
		/// </summary>
		public enum VariantEnum
		{
			/// <summary>
			/// Enum MAIN for value: MAIN
			/// </summary>
			MAIN = 1,

			/// <summary>
			/// Enum PT01 for value: PT01
			/// </summary>
			PT01 = 2,

			/// <summary>
			/// Enum PT02 for value: PT02
			/// </summary>
			PT02 = 3,

			/// <summary>
			/// Enum PT03 for value: PT03
			/// </summary>
			PT03 = 4,

			/// <summary>
			/// Enum PT04 for value: PT04
			/// </summary>
			PT04 = 5,

			/// <summary>
			/// Enum PT05 for value: PT05
			/// </summary>
			PT05 = 6,

			/// <summary>
			/// Enum PT06 for value: PT06
			/// </summary>
			PT06 = 7,

			/// <summary>
			/// Enum PT07 for value: PT07
			/// </summary>
			PT07 = 8,

			/// <summary>
			/// Enum PT08 for value: PT08
			/// </summary>
			PT08 = 9,

			/// <summary>
			/// Enum SWCH for value: SWCH
			/// </summary>
			SWCH = 10
		}
	}
}
