using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// See https://developers.hubspot.com/docs/api/crm/search
    ///
    /// The query parameter will search the default properties:
    /// * For companies: Company name, description, phone number, domain and website URLs.
    /// * For contacts: First name, last name, email and phone numbers.
    /// * For deals: Deal name.
    /// * For tickets: Ticket name and content.
    ///
    /// Altenatively you can use the filterGroups parameter to perform a property search.
    /// The next page of results can be obtained by passing the "after" parameter with the value of
    /// the "after" property that is returned in the paging object.
    ///
    /// The POST request returns all requested properties in the response.
    ///
    /// You cannot use filterGroups or query and combine in a search.
    ///
    /// A maximum of 5 properties can be specified in each filter group.
    ///
    /// Calls to search are governed by different rate limits than other CRM APIs.
    /// </summary>
    public class SearchRequest
    {
        /// <summary>
        /// Groups are combined with OR and the filters inside a group with AND; see the Filter
        /// Groups setting text.
        /// </summary>
        [JsonProperty("filterGroups")]
        public List<FilterGroup> FilterGroups { get; set; }

        /// <summary>
        /// Null leaves out the sort, so the order the service returns is used.
        /// </summary>
        [JsonProperty("sorts")]
        public List<Sort> Sorts { get; set; }

        /// <summary>
        /// Search term. Omit this field to return all objects.
        /// </summary>
        [JsonProperty("query")]
        public string Query { get; set; }

        /// <summary>
        /// Only the properties named here come back on each result.
        /// </summary>
        [JsonProperty("properties")]
        public List<string> Properties { get; set; }

        /// <summary>
        /// Nullable, so the field can be left out and the service default is used.
        /// </summary>
        [JsonProperty("limit")]
        public int? Limit { get; set; }

        /// <summary>
        /// Set this to Paging.Next.After from the previous response to get the next page.
        /// </summary>
        [JsonProperty("after")]
        public string After { get; set; }
    }
}
