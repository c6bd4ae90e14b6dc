/*
 * Stock entry for a product in a given shop, optionally for a specific combination through
 * id_product_attribute. quantity is a string, the two stock flags are ints, and the record
 * serializes as stock_available.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    [XmlType("stock_available")]
    public class ProductStockAvailable : BaseObject
    {
        public Nullable<long> id_product { get; set; }
        public Nullable<long> id_product_attribute { get; set; }
        public Nullable<long> id_shop { get; set; }
        public string quantity { get; set; }
        public int depends_on_stock { get; set; }
        public int out_of_stock { get; set; }
        public string reference { get; set; }

        public ProductStockAvailable()
        {

        }
    }
}
