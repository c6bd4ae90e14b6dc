/*
 * Holds a product's description, category and custom fields, nested under the product's
 * information key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.SAAS.Quikflw;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class Information
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("custom_fields")]
        public List<CustomField> CustomFields { get; set; }

    }
}
