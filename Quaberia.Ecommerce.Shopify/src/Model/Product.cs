/*
 * Product model mapped to both JSON and XML. JsonProperty gives the snake_case JSON names, and
 * XmlElement or XmlArray give the hyphenated XML names. ProductResponse and ProductListResponse
 * wrap a single product or a list for deserializing REST replies, and expose them through the base
 * classes' Value and Values. Value-type fields are nullable, so missing values read as null rather
 * than zero.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    #region snippet_ProductWithOptions
    [Serializable]
    [XmlType("product")]
    public class Product : BaseDateFilterableObject
    {
        [JsonProperty("body_html")]
        [XmlElement("body-html")]
        public string BodyHtml { get; set; }

        [JsonProperty("handle")]
        [XmlElement("handle")]
        public string Handle { get; set; }

        /// <summary>
        /// Each item is written as an image element inside images.
        /// </summary>
        [JsonProperty("images")]
        [XmlArray("images")]
        [XmlArrayItem("image", Type = typeof(Image))]
        public Image[] Images { get; set; }

        /// <summary>
        /// JsonIgnore keeps metafields out of JSON in both directions, so they appear only in the
        /// XML form.
        /// </summary>
        [JsonIgnore]
        [XmlArray("metafields")]
        [XmlArrayItem("metafield", Type = typeof(MetaField))]
        public List<MetaField> MetaFields { get; set; }

        [JsonProperty("options")]
        [XmlArray("options")]
        [XmlArrayItem("option", Type = typeof(Option))]
        public Option[] Options { get; set; }

        [JsonProperty("product_type")]
        [XmlElement("product-type")]
        public string ProductType { get; set; }

        [JsonProperty("published_at")]
        [XmlElement("published-at")]
        public DateTime? PublishedAt { get; set; }

        [JsonProperty("published_scope")]
        [XmlElement("published-scope")]
        public string PublishedScope { get; set; }

        [JsonProperty("status")]
        [XmlElement("status")]
        public string Status { get; set; }

        [JsonProperty("tags")]
        [XmlElement("tags")]
        public string Tags { get; set; }

        /// <summary>
        /// the suffix of the liquid template used for the Product (null = default template, 'guest' = alternate template).
        /// </summary>
        [JsonProperty("template_suffix")]
        [XmlElement("template-suffix")]
        public string TemplateSuffix { get; set; }

        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        /// <summary>
        /// There is no XmlArrayItem here, so item element names follow XmlSerializer's default for
        /// Variant.
        /// </summary>
        [JsonProperty("variants")]
        [XmlArray("variants")]
        public Variant[] Variants { get; set; }

        [JsonProperty("vendor")]
        [XmlElement("vendor")]
        public string Vendor { get; set; }

        /// <summary>
        /// Price and Sku are XML-only as well, and JSON never reads or writes them.
        /// </summary>
        [JsonIgnore]
        [XmlElement("price")]
        public decimal? Price { get; set; }

        [JsonIgnore]
        [XmlElement("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// XmlSerializer finds ShouldSerializePrice by naming convention and omits the price
        /// element when it returns false, which happens when Price is null.
        /// </summary>
        public bool ShouldSerializePrice()
        {
            return Price.HasValue;
        }

        /// <summary>
        /// Omits the sku element for both null and empty strings, so Sku = "" writes nothing.
        /// </summary>
        public bool ShouldSerializeSku()
        {
            return !String.IsNullOrEmpty(Sku);
        }
    }
    #endregion

    [Serializable]
    public class Image
    {
        [JsonProperty("created_at")]
        [XmlElement("created-at")]
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Nullable, so an image without an id keeps Id null instead of 0.
        /// </summary>
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        [JsonProperty("position")]
        [XmlElement("position")]
        public int? Position { get; set; }

        [JsonProperty("product_id")]
        [XmlElement("product-id")]
        public long? ProductId { get; set; }

        /// <summary>
        /// Each id is written as its own variant-id element inside variant-ids.
        /// </summary>
        [JsonProperty("variant_ids")]
        [XmlArray("variant-ids")]
        [XmlArrayItem("variant-id", Type = typeof(long))]
        public long[] VariantIds { get; set; }

        [JsonProperty("src")]
        [XmlElement("src")]
        public string Src { get; set; }

        [JsonProperty("width")]
        [XmlElement("width")]
        public int? Width { get; set; }

        [JsonProperty("height")]
        [XmlElement("height")]
        public int? Height { get; set; }

        [JsonProperty("updated_at")]
        [XmlElement("updated-at")]
        public DateTime? UpdatedAt { get; set; }
    }

    #region snippet_Option
    [Serializable]
    public class Option
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        [JsonProperty("product_id")]
        [XmlElement("product-id")]
        public long? ProductId { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("position")]
        [XmlElement("position")]
        public int? Position { get; set; }

        /// <summary>
        /// Values serializes as a values element with one value element per string.
        /// </summary>
        [JsonProperty("values")]
        [XmlArray("values")]
        [XmlArrayItem("value", Type = typeof(string))]
        public string[] Values { get; set; }
    }
    #endregion

    public class ProductResponse : BaseObjectResponse<Product>
    {
        [JsonProperty("product")]
        public Product Product { get; set; }
        /// <summary>
        /// Returns the same object as Product, so code that works on
        /// BaseObjectResponse&lt;Product&gt; reaches the one deserialized from the product key.
        /// </summary>
        public override Product Value { get { return Product; } }
    }
    
    public class ProductListResponse : BaseListResponse<Product>
    {
        [JsonProperty("products")]
        public List<Product> Products { get; set; }
        /// <summary>
        /// Values is the Products list itself, not a copy, and it is null if the reply lacked a
        /// products key.
        /// </summary>
        public override IEnumerable<Product> Values { get { return Products; } }
    }    
}
