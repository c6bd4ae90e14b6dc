/*
 * One page of a JobAdder list response: the items, the total count, and the links that point to
 * further pages.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    public class ApiResponse<T>
    {
        [JsonProperty("items")]
        public List<T> Items { get; set; }

        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }
}
