using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class SubLinksEvents
    {
        [JsonProperty("href")]
        public string Href { get; set; }
        
        [JsonProperty("title")]
        public string Title { get; set; }
        
        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
