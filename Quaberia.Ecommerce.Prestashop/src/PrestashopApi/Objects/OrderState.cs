/*
 * Order state record whose name and template come as per-language lists, each paired with an
 * english_ string for a single chosen value. Both lists start null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class OrderState : BaseObject
    {
        public string english_name { get; set; }
        [XmlArrayItem("language")]
        public List<Language> name { get; set; }
        public string english_template { get; set; }
        [XmlArrayItem("language")]
        public List<Language> template { get; set; }
    }
}
