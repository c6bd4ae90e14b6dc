using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// A single value within a product option group, priced on top of the product's base price.
	/// </summary>
	public class ProductOptionItem : BaseEkmObject
	{
		/// <summary>
		/// The visible name on the product page under the specific option heading. This is the single option value name.
		/// </summary>
		[JsonProperty("name")]
		public string Name { get; set; }
		/// <summary>
		/// The product option ID method in nt_product_options we use to map what specific group this option value belongs under on the parent product/option.
		/// </summary>
		[JsonProperty("product_option_id")]
		public long? ProductOptionId { get; set; }
		/// <summary>
		/// The price total of the single options value name. This is on top of the products base price inclusive of default variants general surcharge.
		/// </summary>
		[JsonProperty("price")]
		public double? Price { get; set; }
		/// <summary>
		/// If the option is a placeholder value used as a header (e.g. Please Select, or Please Choose) – if this is true, it is excluded from search results as a variant.
		/// </summary>
		[JsonProperty("is_placeholder")]
		public bool? IsPlaceholder { get; set; }
	}
}
