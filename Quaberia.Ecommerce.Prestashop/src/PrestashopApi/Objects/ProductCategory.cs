/*
 * Category record with per-language name and description lists, which the empty constructor leaves
 * null. It also has a nullable parent id, is_root_category and active stored as ints, and
 * is_default stored as a bool.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class ProductCategory : BaseObject
    {
        public ProductCategory()
        {
          
        }

        public string english_name { get; set; }
        [XmlArrayItem("language")]
        public List<Language> name { get; set; }
        public string english_description { get; set; }
        [XmlArrayItem("language")]
        public List<Language> description { get; set; }
        public Nullable<long> id_parent { get; set; }
        public int is_root_category { get; set; }
        public int active { get; set; }
        public bool is_default { get; set; }

    }
}
