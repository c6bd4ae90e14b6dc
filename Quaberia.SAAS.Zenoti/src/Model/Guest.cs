/*
 * Identifies a guest by id, name and code, each read by Json.NET from the snake_case key named in
 * its attribute.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Guest
    /// </summary>
    public class Guest
    {
        [JsonProperty("guest_id")]
        public string GuestId { get; set; }

        [JsonProperty("guest_name")]
        public string GuestName { get; set; }

        [JsonProperty("guest_code")]
        public string GuestCode { get; set; }
    }
}
