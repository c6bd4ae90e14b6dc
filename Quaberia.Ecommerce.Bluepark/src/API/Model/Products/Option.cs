/*
 * Product option with its values; the list is written to JSON only when it is non-empty, and XML
 * names each item Value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Option : BaseBlueparkModel
    {
        [JsonProperty("values")]
        [XmlArrayItem("Value")]
        public List<OptionValue> Values { get; set; } = new List<OptionValue>();
        public bool ShouldSerializeValues() => Values != null && Values.Count > 0;
    }
}
