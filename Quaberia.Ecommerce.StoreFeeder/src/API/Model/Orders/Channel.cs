/*
 * Sales channel attached to an order, mapped from ChannelID, ChannelName and ChannelType. IsActive
 * is written only when it has a value.
 */
using Newtonsoft.Json;

using System;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    public class Channel
    {
        [JsonProperty("ChannelID")]
        public int ID { get; set; }

        [JsonProperty("ChannelName")]
        public string Name { get; set; }

        [JsonProperty("ChannelType")]
        public string Type { get; set; }

        public bool? IsActive { get; set; }
        public bool ShouldSerializeIsActive() => IsActive.HasValue;
    }
}
