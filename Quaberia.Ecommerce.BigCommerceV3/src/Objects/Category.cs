/*
 * Catalog category record, written as <category> in XML. It derives from BaseBigCommerceObject, so
 * it has an id but no created or modified dates. Its int and bool fields are not nullable, so
 * unset values read as 0 or false.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("category")]
    public class Category : BaseBigCommerceObject
    {
        public Category() { }
        public int parent_id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int views { get; set; }
        public int sort_order { get; set; }
        public string page_title { get; set; }
        public string[] meta_keywords { get; set; }
        public string meta_description { get; set; }
        public string layout_file { get; set; }
        public string image_url { get; set; }
        public bool is_visible { get; set; }
        public string search_keywords { get; set; }
        public string default_product_sort { get; set; }
        public CustomUrl custom_url { get; set; }
    }
}
