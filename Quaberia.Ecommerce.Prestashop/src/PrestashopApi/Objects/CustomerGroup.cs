/*
 * Customer group record. name is the per-language list and starts null, while english_name holds
 * one chosen value alongside it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class CustomerGroup : BaseObject
    {
        public CustomerGroup() { }
        public string english_name { get; set; }
        [XmlArrayItem("language")]
        public List<Language> name { get; set; }
        public int show_prices{get;set;}
        public string reduction { get; set; }
        public bool is_default { get; set; }
    }
}
