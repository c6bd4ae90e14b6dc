/*
 * Models the JSON body of a Salesforce composite batch request, serialized through Newtonsoft.Json
 * property names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class CompositeBatchRequest
    {
        [JsonProperty("batchRequests")]
        public List<Subrequest> BatchRequests { get; set; }

        [JsonProperty("haltOnError")]
        public bool HaltOnError { get; set; }
    }
}
