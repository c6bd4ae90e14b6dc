/*
 * Represents a catalog product with its core attributes and nested product links, custom options,
 * media gallery entries, tier prices and custom attributes. Each array is a nullable XML list with
 * its own named item element. Its unique_id is simply the sku, so reading or writing unique_id
 * reads or changes sku directly.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects.Common;
using Newtonsoft.Json;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    [JsonRoot("product")]
    public class Product : BaseMagentoObject, IDateFilterableObject, IUniqueIdObject
    {
        public int? id { get; set; }
        public string sku { get; set; }
        public string name { get; set; }
        public DateTime? created_at { get; set; }
        public DateTime? updated_at { get; set; }
        public int? attribute_set_id { get; set; }
        public double? price { get; set; }
        public int? status { get; set; }
        public int? visibility { get; set; }
        public string type_id { get; set; }
        public double? weight { get; set; }
        /// <summary>
        /// extension_attributes goes through SingleOrArrayConverter into an ArrayOrSingle wrapper
        /// rather than a plain object, so that converter decides how JSON for this field is read
        /// and written.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<CatalogDataProductExtension>))]
        public ArrayOrSingle<CatalogDataProductExtension> extension_attributes { get; set; }
        
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("product_link")]
        public CatalogDataProductLink[] product_links { get; set; }
        
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("option")]
        public CatalogDataProductCustomOption[] options { get; set; }
        
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("media_gallery_entry")]
        public CatalogDataProductAttributeMediaGalleryEntry[] media_gallery_entries { get; set; }
        
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("tier_price")]
        public CatalogDataProductTierPrice[] tier_prices { get; set; }

        [XmlArray(IsNullable = true)]
        [XmlArrayItem("custom_attribute")]
        public CustomAttribute[] custom_attributes { get; set; }

        // Magento 2 doesn't have a unique id - just use the SKU
        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            // Both ignore attributes keep unique_id out of XML and JSON output, so the sku is
            // never serialized twice.
            get { return sku; }
            set { sku = value; }
        }
    }
}
