using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects.Common;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// Category Object. Contains properties that can be queried and manipulated via the Catalog API.
    /// </summary>
    [Serializable, JsonRoot("category")]
    public class Category : BaseMagentoObject, IDateFilterableObject, IUniqueIdObject
    {
        /// <summary>
        /// Category ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Parent category ID.
        /// </summary>
        public int? parent_id { get; set; }

        /// <summary>
        /// Category name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Indicates whether the category is active.
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// Category position.
        /// </summary>
        public int? position { get; set; }

        /// <summary>
        /// Number of products are assigned to the category.
        /// </summary>
        public int? product_count { get; set; }

        /// <summary>
        /// Category tree level.
        /// </summary>
        public int? level { get; set; }

        /// <summary>
        /// Child categories tree string.
        /// </summary>
        public string children { get; set; }

        /// <summary>
        /// Time the category was created.
        /// </summary>
        public DateTime? created_at { get; set; }

        /// <summary>
        /// Time the category was last updated.
        /// </summary>
        public DateTime? updated_at { get; set; }

        /// <summary>
        /// Path to the category.
        /// </summary>
        public string path { get; set; }

        /// <summary>
        /// Available sort fields list.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public string[] available_sort_by { get; set; }

        /// <summary>
        /// Indicates whether the category is included in the menu.
        /// </summary>
        public bool? include_in_menu { get; set; }

        /// <summary>
        /// Array of extra parameters.
        /// </summary>
        [XmlArrayItem("extension_attribute")]
        [XmlArray(IsNullable = true)]
        public CatalogDataProductExtension[] extension_attributes { get; set; }

        /// <summary>
        /// Array of custom attributes. The list of available attributes is in the set specified by attribute_set_id.
        /// </summary>
        [XmlArrayItem("custom_attribute")]
        [XmlArray(IsNullable = true)]
        public CustomAttribute[] custom_attributes { get; set; }

        /// <summary>
        /// Category child nodes.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public Category[] children_data { get; set; }

        /// <summary>
        /// For Quaberia compatibility/matching. 
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            // Matching uses the numeric id as a string. unique_id is kept out of both JSON and
            // XML, so only id itself is sent.
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }

    /// <summary>
    /// Product Category Link Object
    /// </summary>
    [Serializable, JsonRoot("productLink")]
    public class ProductCategoryLink : BaseMagentoObject
    {
        /// <summary>
        /// Links one product (by sku) to one category. The request body is wrapped under
        /// "productLink".
        /// </summary>
        public string sku { get; set; }

        public int? position { get; set; }

        /// <summary>
        /// The category id is a string here, unlike the int ids on Category.
        /// </summary>
        public string category_id { get; set; }

        /// <summary>
        /// A null array is written to XML as a nil element rather than left out.
        /// </summary>
        [XmlArrayItem("extension_attribute")]
        [XmlArray(IsNullable = true)]
        public CatalogDataProductExtension[] extension_attributes { get; set; }
    }
}
