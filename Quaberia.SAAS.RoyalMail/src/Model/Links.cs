using Newtonsoft.Json;

namespace Quaberia.SAAS.RoyalMail.Model
{
    public class Links
    {
        [JsonProperty("events")]
        public SubLinksEvents Events { get; set; }
    }
}
