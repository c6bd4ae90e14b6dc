/*
 * Position and time zone of a center. The coordinates are nullable doubles, so missing JSON values
 * stay null rather than zero.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Location
    /// </summary>
    public class Location
    {
        [JsonProperty("lattitude")]
        public double? Lattitude { get; set; }

        [JsonProperty("longitude")]
        public double? Longitude { get; set; }

        [JsonProperty("time_zone")]
        public TimeZone TimeZone { get; set; }
    }
}
