/*
 * Option value record with a per-language name list, null until set, plus one english_name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class ProductOptionValue : BaseObject
    {
        public ProductOptionValue() { }
        public string english_name { get; set; }
        [XmlArrayItem("language")]
        public List<Language> name { get; set; }
    }
}
