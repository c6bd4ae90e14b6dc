/*
 * Describes a price list by its name, its description and a currency reference.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class PriceList : QuikflwRecord
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// The key is written as "Currency" with a capital C, unlike the snake_case keys used
        /// elsewhere.
        /// </summary>
        [JsonProperty(nameof(Currency))]
        public QuikflwReference Currency { get; set; }

    }
}
