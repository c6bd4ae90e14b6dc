using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    /// <summary>
    /// The links of a list page; Next is null on the last page.
    /// </summary>
    public class Links
    {
        [JsonProperty("self")]
        public string Self { get; set; }

        [JsonProperty("next")]
        public string Next { get; set; }
    }
}
