/*
 * Holds one page of search results as HubSpotObject items, with the total count and paging links;
 * Total is null if absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.CRM.HubSpot.Model;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class SearchResponse
    {
        [JsonProperty("paging")]
        public Paging Paging { get; set; }

        [JsonProperty("results")]
        public List<HubSpotObject> Results { get; set; }

        [JsonProperty("total")]
        public int? Total { get; set; }
    }
}
