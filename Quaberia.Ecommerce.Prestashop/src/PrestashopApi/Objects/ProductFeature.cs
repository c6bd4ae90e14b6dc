/*
 * Feature record with a per-language name list, null until set, and a single english_name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class ProductFeature : BaseObject
    {
        public ProductFeature()
        {

        }

        public string english_name { get; set; }
        [XmlArrayItem("language")]
        public List<Language> name { get; set; }
    }
}
