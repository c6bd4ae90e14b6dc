/*
 * Attribute with its list of values, named "values" in JSON and with each item element named Value
 * in XML.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Attribute : BaseBlueparkModel
    {
        [JsonProperty("values")]
        [XmlArrayItem("Value")]
        public List<AttributeValue> Values { get; set; } = new List<AttributeValue>();
    }
}
