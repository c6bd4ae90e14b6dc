/*
 * Carries one custom option of a catalog product as a serializable data object, including its
 * price, size limits and list of selectable values. It has no unique_id mapping of its own.
 */
using System;

using System.Xml.Serialization;

using Quaberia.Ecommerce.MagentoV2;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CatalogDataProductCustomOption : CustomObject
    {
        public string product_sku { get; set; }
        public int? option_id { get; set; }
        public string title { get; set; }
        public string type { get; set; }
        public int? sort_order { get; set; }
        public bool? is_require { get; set; }
        public double? price { get; set; }
        public string price_type { get; set; }
        public string sku { get; set; }
        public string file_extension { get; set; }
        public int? max_characters { get; set; }
        public int? image_size_x { get; set; }
        public int? image_size_y { get; set; }
        
        /// <summary>
        /// Each entry is written as a "value" element inside the values array, and a null array
        /// becomes a nil element instead of being omitted.
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("value")]
        public CatalogDataProductCustomOptionValues[] values { get; set; }
    }
}
