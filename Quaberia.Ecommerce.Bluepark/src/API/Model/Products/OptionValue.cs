/*
 * Option value with display details; the default flag and the sequence number are nullable and are
 * omitted from JSON when unset.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class OptionValue : BaseBlueparkModel
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("short")]
        public string Short { get; set; }

        [JsonProperty("colour")]
        public string Colour { get; set; }

        /// <summary>
        /// Image here is a plain string, unlike the Image object used on products.
        /// </summary>
        [JsonProperty("image")]
        public string Image { get; set; }

        [JsonProperty("default")]
        public bool? IsDefault { get; set; }
        public bool ShouldSerializeIsDefault() => IsDefault != null;

        [JsonProperty("sequence")]
        public int? SequentialNumber { get; set; }
        public bool ShouldSerializeSequentialNumber() => SequentialNumber != null;
    }
}
