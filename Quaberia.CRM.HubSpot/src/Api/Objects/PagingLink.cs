/*
 * Holds one page link, and After stores the cursor as a string, matching SearchRequest's After.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class PagingLink
    {
        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("after")]
        public string After { get; set; }
    }
}
