/*
 * One localized value. id becomes an XML attribute and Value the element text, so inside a
 * language list it reads as a language element with an id attribute around the text.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    [Serializable]
    [DataContract()]
    public class Language
    {
        public Language() { }
        public Language(long identifier, string val)
        {
            this.id = identifier;
            this.Value = val;
        }
        [DataMember]
        [XmlAttribute()]
        public long id { get; set; }
        [DataMember]
        [XmlText()]
        public string Value { get; set; }
    }
}
