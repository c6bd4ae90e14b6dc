/*
 * Channel type, mapped from the API's "ChannelTypeName" and "ChannelCategory" fields to Name and
 * Category.
 */
using Newtonsoft.Json;
namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Channels
{
    public class ChannelType
    {
        [JsonProperty("ChannelTypeName")]
        public string Name { get; set; }

        [JsonProperty("ChannelCategory")]
        public string Category { get; set; }
    }

}
