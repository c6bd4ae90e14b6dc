/*
 * Holds the images and option values linked to one product combination; the constructor creates
 * each list empty, and entries serialize as image and product_option_value elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations
{
    public class AssociationsProductCombination
    {
        public AssociationsProductCombination()
        {
            this.images = new List<ProductImage>();
            this.product_option_values = new List<ProductOptionValue>();
        }

        [XmlArrayItem("image")]
        public List<ProductImage> images { get; set; }
       
        [XmlArrayItem("product_option_value")]
        public List<ProductOptionValue> product_option_values { get; set; }
    }
}
