/*
 * Maps GitHub repository content JSON onto properties by their JsonProperty names.
 */
using System.Text;

namespace Quaberia.Core.GitHub.Model
{
    public class RepositoryContent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public long? ID { get; set; }

        /// <summary>
        /// The JSON field "message" is read into CommitMessage.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public string CommitMessage { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("path")]
        public string Path { get; set; }

        [Newtonsoft.Json.JsonProperty("encoding")]
        public string Encoding { get; set; }

        /// <summary>
        /// Content keeps the text exactly as received, with Encoding naming its encoding; nothing
        /// here decodes it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("content")]
        public string Content { get; set; }

        [Newtonsoft.Json.JsonProperty("sha")]
        public string SHA { get; set; }
    }
}
