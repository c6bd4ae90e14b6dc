/*
 * Image record tied to a product by id_product, with a default flag and name, path and reference
 * strings.
 */
using System;
using System.Xml.Serialization;
namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class ProductImage : BaseObject
    {
        public bool is_default { get; set; }
        public Nullable<long> id_product { get; set; }
        public string name { get; set; }
        public string path { get; set; }
        public string reference { get; set; }
    }
}
