/*
 * Image reference by value and URL, with a modification time that is written to JSON only when
 * set.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Image
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("url")]
        public string URL { get; set; }

        [JsonProperty("modified")]
        public DateTime? Modified { get; set; }
        public bool ShouldSerializeModified() => Modified != null;
    }
}
