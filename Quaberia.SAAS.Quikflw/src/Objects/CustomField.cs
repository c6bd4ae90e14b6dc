/*
 * Holds one label/value pair of strings, used in the custom_fields lists of Product, Quotation and
 * Information.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class CustomField
    {
        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

    }
}
