/*
 * Receives repository fields from GitHub JSON by their JsonProperty names; ID and Archived are
 * nullable, so they stay null when the JSON omits them.
 */
namespace Quaberia.Core.GitHub.Model
{
    public class Repository
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public long? ID { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("full_name")]
        public string FullName { get; set; }

        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("archived")]
        public bool? Archived { get; set; }
    }
}
