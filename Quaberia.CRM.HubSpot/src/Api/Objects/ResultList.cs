/*
 * Wraps a list of results of type T under the JSON key "results".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class ResultList<T>
    {
        [JsonProperty("results")]
        public List<T> Results { get; set; }
    }
}
