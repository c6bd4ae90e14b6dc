using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    /// <summary>
    /// A placement of a candidate with a company. The list gives the company and candidate by id;
    /// the exports fill them in from their own requests.
    /// </summary>
    public class Placement
    {
        [JsonProperty("placementId")]
        public int PlacementId { get; set; }

        [JsonProperty("jobTitle")]
        public string JobTitle { get; set; }

        [JsonProperty("approved")]
        public bool Approved { get; set; }

        [JsonProperty("startDate")]
        public DateTime? StartDate { get; set; }

        [JsonProperty("endDate")]
        public DateTime? EndDate { get; set; }

        [JsonProperty("company")]
        public Company Company { get; set; }

        [JsonProperty("candidate")]
        public Candidate Candidate { get; set; }

        [JsonProperty("updatedAt")]
        public DateTime UpdatedAt { get; set; }
    }
}
