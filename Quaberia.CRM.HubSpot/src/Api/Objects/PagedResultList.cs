/*
 * Adds a "paging" object to a ResultList, so one response keeps both keys.
 */
using Newtonsoft.Json;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class PagedResultList<T> : ResultList<T>
    {
        [JsonProperty("paging")]
        public Paging Paging { get; set; }
    }
}
