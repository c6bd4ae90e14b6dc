using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    public class Company
    {
        [JsonProperty("companyId")]
        public int CompanyId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("address")]
        public Address Address { get; set; }
    }
}
