using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class InternationalPostalProvider
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
        
        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
