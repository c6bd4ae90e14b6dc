/*
 * A single entry whose Value becomes the element's text in XML and is left out of JSON.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CustomValue : BaseCustomEntry
    {
        [JsonIgnore]
        [XmlText]
        public string Value { get; set; }
    }
}
