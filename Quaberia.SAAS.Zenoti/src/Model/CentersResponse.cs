/*
 * Wraps the list under the JSON key "centers" and exposes it as Data, which the export tasks
 * enumerate as records.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Centers Response.
    /// </summary>
    public class CentersResponse : BaseApiResponse<List<Center>>
    {
        [JsonProperty("centers")]
        public List<Center> Centers { get; set; }

        [JsonIgnore]
        public override List<Center> Data => Centers;
    }
}
