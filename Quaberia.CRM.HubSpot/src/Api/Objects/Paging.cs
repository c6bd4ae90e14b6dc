/*
 * Holds the next and previous page links, each null when the JSON lacks that key.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class Paging
    {
        [JsonProperty("next")]
        public PagingLink Next { get; set; }

        [JsonProperty("prev")]
        public PagingLink Prev { get; set; }
    }
}
