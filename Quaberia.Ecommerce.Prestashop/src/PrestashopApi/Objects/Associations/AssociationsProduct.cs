/*
 * Groups everything linked to a product: categories, combinations, images, features, option values
 * and stock entries. The constructor creates each list empty, so callers can add to them at once
 * without null checks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations
{
    public class AssociationsProduct
    {
        public AssociationsProduct()
        {
            this.categories = new List<ProductCategory>();
            this.combinations = new List<ProductCombination>();
            this.images = new List<ProductImage>();
            this.product_features = new List<ProductFeature>();
            this.product_option_values = new List<ProductOptionValue>();
            this.stock_availables = new List<ProductStockAvailable>();
        }

      
        /// <summary>
        /// With XmlArrayItem, the list becomes a categories wrapper holding one category element
        /// per entry; the lists below follow the same pattern.
        /// </summary>
        [XmlArrayItem("category")]
        public List<ProductCategory> categories { get; set; }
       
        [XmlArrayItem("combination")]
        public List<ProductCombination> combinations { get; set; }
        
        [XmlArrayItem("image")]
        public List<ProductImage> images { get; set; }
        
        [XmlArrayItem("product_feature")]
        public List<ProductFeature> product_features { get; set; }
        
        [XmlArrayItem("product_option_value")]
        public List<ProductOptionValue> product_option_values { get; set; }
        
        /// <summary>
        /// Entries are written as stock_available elements, the same name ProductStockAvailable
        /// declares as its XML type.
        /// </summary>
        [XmlArrayItem("stock_available")]
        public List<ProductStockAvailable> stock_availables { get; set; }
    }
}
