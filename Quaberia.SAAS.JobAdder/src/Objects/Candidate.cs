using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    public class Candidate
    {
        [JsonProperty("candidateId")]
        public int CandidateId { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("address")]
        public Address Address { get; set; }
    }
}
