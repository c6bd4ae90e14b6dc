/*
 * Maps a GitHub user's JSON fields onto properties by their JsonProperty names; ID is nullable, so
 * a missing id stays null rather than zero.
 */
namespace Quaberia.Core.GitHub.Model
{
    public class User
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public long? ID { get; set; }
        [Newtonsoft.Json.JsonProperty("login")]
        public string Login { get; set; }
        [Newtonsoft.Json.JsonProperty("company")]
        public string Company { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }
        [Newtonsoft.Json.JsonProperty("email")]
        public string Email { get; set; }
    }
}
