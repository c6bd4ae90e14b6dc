using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Ekm.Interfaces;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// A variant of a product, kept by the shop under products/{id}/variants, with the option
	/// choices that make it.
	/// </summary>
	public class ProductVariant : BaseEkmObject, IHasFriendlyIdentifier
	{
		[JsonProperty("parent_product_id")]
		public long? ParentProductId { get; set; }

		[JsonProperty("product_code")]
		public string ProductCode { get; set; }

		[JsonProperty("price")]
		public double? Price { get; set; }

		[JsonProperty("rrp")]
		public double? Rrp { get; set; }

		[JsonProperty("number_in_stock")]
		public long? NumberInStock { get; set; }

		[JsonProperty("live")]
		public bool? Live { get; set; }

		[JsonProperty("condition")]
		public string Condition { get; set; }

		[JsonProperty("gtin")]
		public string Gtin { get; set; }

		[JsonProperty("mpn")]
		public string Mpn { get; set; }

		[JsonProperty("is_default_variant")]
		public bool? IsDefaultVariant { get; set; }

		[JsonProperty("variant_combinations")]
		[XmlArrayItem("VariantCombination")]
		public VariantCombination[] VariantCombinations { get; set; }

		public string GetFriendlyRecordIdentifier()
		{
			if (!string.IsNullOrEmpty(ProductCode))
			{
				return $"product variant with ProductCode {ProductCode}";
			}
			else if (Id.HasValue)
			{
				return $"product variant with Id {Id}";
			}
			return null;
		}
	}
}
