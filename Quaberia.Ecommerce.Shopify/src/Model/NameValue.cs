/*
 * Holds one name/value string pair, serialized under the same "name" and "value" keys in both JSON
 * and XML. Either string may be null.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// Generic [name, value] pair
    /// </summary>
    [Serializable]
    public class NameValue
    {
        [JsonProperty("name")]
        [System.Xml.Serialization.XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        [System.Xml.Serialization.XmlElement("value")]
        public string Value { get; set; }
    }
}
