/*
 * Product tab that adds a title and a reference to the base fields.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Tab : BaseBlueparkModel
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }
    }
}
