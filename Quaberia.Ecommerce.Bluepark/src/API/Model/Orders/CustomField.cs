/*
 * Adds one string value to the base model, written under the value key.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class CustomField : BaseBlueparkModel
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
