/*
 * Describes one center from a centers list. Country, State, Location and AddressInfo are filled
 * from nested JSON objects of the same names.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Center
    /// </summary>
    public class Center
    {
        /// <summary>
        /// BaseExportTask.GetCenters matches user input against this first, ignoring case, before
        /// Name and DisplayName. The sales and stock exports pass it to their per-center API calls.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("country")]
        public Country Country { get; set; }

        [JsonProperty("state")]
        public State State { get; set; }

        [JsonProperty("location")]
        public Location Location { get; set; }

        [JsonProperty("address_info")]
        public AddressInfo AddressInfo { get; set; }
    }
}
