/*
 * Attribute value that adds a single string value to the base model fields.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class AttributeValue : BaseBlueparkModel
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
