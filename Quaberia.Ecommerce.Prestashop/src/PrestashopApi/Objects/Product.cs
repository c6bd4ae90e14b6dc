/*
 * Product record holding several things. Names, descriptions and URL slugs are kept as
 * per-language lists beside single english_ strings. It also holds prices, stock and visibility
 * settings, and default links to an image, category, combination, shop and tax rules group. An
 * associations object holds linked items. The constructor creates associations and link_rewrite,
 * but name, description and description_short stay null until set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class Product : BaseObject
    {
        public Product()
        {
            this.associations = new AssociationsProduct();
            this.link_rewrite = new List<Language>();
        }

        public string english_name { get; set; }
        [XmlArrayItem("language")]
        public List<Language> name { get; set; }
        public string reference { get; set; }
        public string english_description { get; set; }
        [XmlArrayItem("language")]
        public List<Language> description { get; set; }
        public string english_description_short { get; set; }
        [XmlArrayItem("language")]
        public List<Language> description_short { get; set; }
        /// <summary>
        /// price, wholesale_price and unit_price_ratio are non-nullable decimals, so they default
        /// to 0 rather than being absent.
        /// </summary>
        public decimal price { get; set; }
        public decimal wholesale_price { get; set; }
        public decimal unit_price_ratio { get; set; }
        /// <summary>
        /// Flags such as available_for_order, active and show_price are ints, not bools.
        /// </summary>
        public int available_for_order { get; set; }
        public int active { get; set; }       
        public int show_price { get; set;}
        public string upc { get; set; }
        public string supplier_reference { get; set; }
        public string location { get; set; }
        public Nullable<long> id_default_image { get; set; }
        public Nullable<long> id_supplier { get; set; }
        public Nullable<long> id_manufacturer { get; set; }
        public Nullable<long> id_category_default { get; set; }
        public Nullable<long> id_default_combination { get; set; }
        public Nullable<long> id_shop_default { get; set; }
        public Nullable<long> id_tax_rules_group { get; set; }
        /// <summary>
        /// image is a plain string, separate from the associations image list and from
        /// id_default_image.
        /// </summary>
        public string image { get; set; }
        public int advanced_stock_management { get; set; }
        
        public string ean13 { get; set; }
        public string visibility { get; set; }
        [XmlArrayItem("language")]
        public List<Language> link_rewrite { get; set; }
        public AssociationsProduct associations { get; set; }      
    }
}
