/*
 * Category with its title and the "title_path" text, mapped to Path.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Category : BaseBlueparkModel
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("title_path")]
        public string Path { get; set; }
    }
}
