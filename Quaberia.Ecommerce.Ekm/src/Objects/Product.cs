using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Linq;
using Quaberia.Ecommerce.Ekm.Interfaces;

namespace Quaberia.Ecommerce.Ekm.Objects
{
    /// <summary>
    /// Product record as exchanged with the shop, including options, variants, categories and
    /// attributes.
    /// </summary>
    public class Product : BaseEkmObject, IHasFriendlyIdentifier
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Category the product is assigned to, if there are multiple categories listed on the categories property below, this will be the last category in the breadcrumb.
        /// </summary>
        [JsonProperty("category_id")]
        public long? CategoryId { get; set; }
        /// <summary>
        /// HTML Description of the product.
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }
        /// <summary>
        /// Shortened text description of the product. Used on search results and product groups on category pages.
        /// </summary>
        [JsonProperty("short_description")]
        public string ShortDescription { get; set; }
        /// <summary>
        /// Stock Level of the product. Total parent product stock is this stock number +(number of options in stock * (one option stock number)) =total stock.
        /// </summary>
        [JsonProperty("number_in_stock")]
        public long? NumberInStock { get; set; }
        /// <summary>
        /// The price of the product to the customer. This is also the price we use in products if A/B pricing is enabled - "Price_A".
        /// </summary>
        [JsonProperty("price")]
        public double? Price { get; set; }
        /// <summary>
        /// The Recommended Retail Price(RRP) of the product. This is the price formatted on the product page as having a discount price.
        /// </summary>
        [JsonProperty("rrp")]
        public double? Rrp { get; set; }
        /// <summary>
        /// Unique product code name.
        /// </summary>
        [JsonProperty("product_code")]
        public string ProductCode { get; set; }
        /// <summary>
        /// If the product has delivery applied.
        /// </summary>
        [JsonProperty("charge_delivery")]
        public bool? ChargeDelivery { get; set; }
        /// <summary>
        /// Determines if the product should be displayed as a special offer product.
        /// </summary>
        [JsonProperty("special_offer")]
        public bool? SpecialOffer { get; set; }
        /// <summary>
        /// The brand name of the products manufacturer.
        /// </summary>
        [JsonProperty("brand")]
        public string Brand { get; set; }
        /// <summary>
        /// Product condition. Common values are New, Refurbished, Used.
        /// </summary>
        [JsonProperty("condition")]
        public string Condition { get; set; }
        /// <summary>
        /// Global trade item number of the product.
        /// </summary>
        [JsonProperty("gtin")]
        public string Gtin { get; set; }
        /// <summary>
        /// Manufacturer part number.
        /// </summary>
        [JsonProperty("mpn")]
        public string Mpn { get; set; }
        /// <summary>
        /// Shipping weight of the product as a number.
        /// </summary>
        [JsonProperty("product_weight")]
        public double? ProductWeight { get; set; }
        /// <summary>
        /// If the customer can buy the product, for example this can be 0 for Wholesale customers on your EKM store.
        /// </summary>
        [JsonProperty("can_be_added_to_cart")]
        public bool? CanBeAddedToCart { get; set; }
        /// <summary>
        /// If the product is liable for tax.
        /// </summary>
        [JsonProperty("tax_applicable")]
        public bool? TaxApplicable { get; set; }
        /// <summary>
        /// ID of the tax rate the product is liable to see from the tax rates json end-point.
        /// </summary>
        [JsonProperty("tax_rate_id")]
        public int? TaxRateId { get; set; }
        /// <summary>
        /// If the product is set as live (visible for purchase on store and also appearance in product group lists on the website.
        /// </summary>
        [JsonProperty("live")]
        public bool? Live { get; set; }
        /// <summary>
        /// Message that shows on the product when side by side ordering and/or buying is enabled on the store.
        /// </summary>
        [JsonProperty("order_note")]
        public string OrderNote { get; set; }
        /// <summary>
        /// The URL the customer will be redirected to if the product were to be live but a custom product template is needed to buy the product instead of the site default.
        /// </summary>
        [JsonProperty("redirect_url")]
        public string RedirectUrl { get; set; }
        /// <summary>
        /// Last date the product was modified within our system.
        /// </summary>
        [JsonProperty("last_modified")]
        public DateTime? LastModified { get; set; }
        /// <summary>
        /// Meta description of the product.
        /// </summary>
        [JsonProperty("meta_description")]
        public string MetaDescription { get; set; }
        /// <summary>
        /// Meta keywords of the product.
        /// </summary>
        [JsonProperty("meta_keywords")]
        public string MetaKeywords { get; set; }
        /// <summary>
        /// Meta title of the product.
        /// </summary>
        [JsonProperty("meta_title")]
        public string MetaTitle { get; set; }
        /// <summary>
        /// Total products stock count including option stock levels added on.
        /// </summary>
        [JsonProperty("total_product_stock")]
        public long? TotalProductStock { get; set; }
        /// <summary>
        /// If the product is an option, the master product it is a variant of, if this is null - the product is master.
        /// </summary>
        [JsonProperty("parent_product_id")]
        public long? ParentProductId { get; set; }
        /// <summary>
        /// Information on the options if the product is master to an option.
        /// </summary>
        [JsonProperty("options")]
        [XmlArrayItem("Option")]
        public ProductOption[] Options { get; set; }
        /// <summary>
        /// If the product is a master option, this will be the objects of the option variation cross linked from below in this case - the master will have its inventory updated based on stock being updated on the Variant product. Any time the stock of the variant is updated - we recount the stock of the product level combining the total of all variants to be the total stock for global availability on the product.
        /// </summary>
        [JsonProperty("variants")]
        [XmlArrayItem("Variant")]
        public ProductVariant[] Variants { get; set; }
        /// <summary>
        /// Structured category breadcrumb of the product mapping also to the category ID it relates to for import later.
        /// </summary>
        [JsonProperty("categories")]
        [XmlArrayItem("Category")]
        public ProductCategory[] Categories { get; set; }
        /// <summary>
        /// Attributes assigned to the product.
        /// </summary>
        [JsonProperty("attribute_items")]
        [XmlArrayItem("AttributeItem")]
        public ProductAttributeItem[] AttributeItems { get; set; }
        /// <summary>
        /// The order related information you can give the product as a specific number.
        /// </summary>
        [JsonProperty("order_location")]
        public long? OrderLocation { get; set; }
        /// <summary>
        /// SEO friendly product name.
        /// </summary>
        [JsonProperty("seo_friendly_url")]
        public string SeoFriendlyUrl { get; set; }
		/// <summary>
		/// Never sent to or read from the API, so it is only ever set locally.
		/// </summary>
		[JsonIgnore]
		public bool? IsDefaultVariant { get; set; }
		/// <summary>
		/// Local only, like IsDefaultVariant; serialized to XML as VariantCombination elements.
		/// </summary>
		[JsonIgnore]
        [XmlArrayItem("VariantCombination")]
        public VariantCombination[] VariantCombinations { get; set; }
		
        /// <summary>
        /// LastModified is the product's modified date; products expose no created date here.
        /// </summary>
        public override DateTime? GetModifiedDate()
        {
            return LastModified;
        }
		
		/// <summary>
		/// Falls back from the product code to the first variant with a code, then to the name;
		/// returns null if none are set.
		/// </summary>
		public string GetFriendlyRecordIdentifier()
		{
			if (!string.IsNullOrEmpty(ProductCode))
			{
				return $"product with ProductCode {ProductCode}";
			}
			else
			{
				// Skips variants with an empty code, and gives null when Variants itself is null.
				var variantCode = Variants?.FirstOrDefault(pv => !string.IsNullOrEmpty(pv.ProductCode))?.ProductCode;
				if (!string.IsNullOrEmpty(variantCode))
				{
					return $"product with variant with ProductCode {variantCode}";
				}
				else if (!string.IsNullOrEmpty(Name))
				{
					return $"product with Name {Name}";
				}
			}

			return null;
		}
	}
}
