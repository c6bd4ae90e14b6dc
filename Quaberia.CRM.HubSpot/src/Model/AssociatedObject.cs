/*
 * Holds one associated record read from JSON as an id and a type; HubSpotObject is never read from
 * or written to JSON.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Quaberia.CRM.HubSpot.Model
{
    public class AssociatedObject
    {
        [JsonProperty("id")]
        public long? Id { get; set; }
        [JsonProperty("type")]
        public String Type { get; set; }

        [JsonIgnore]
        public HubSpotObject HubSpotObject { get; set; }
    }
}
