/*
 * Describes an item by numeric type, name and code. Type is nullable, so a missing JSON value
 * stays null.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Item
    /// </summary>
    public class Item
    {
        [JsonProperty("type")]
        public int? Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
