/*
 * Models one entry of a batch request; when serialized, each property is written under the JSON
 * key named in its JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class Subrequest
    {
        [JsonProperty("binaryPartName")]
        public string BinaryPartName { get; set; }

        [JsonProperty("binaryPartNameAlias")]
        public string BinaryPartNameAlias { get; set; }

        [JsonProperty("method")]
        public string Method { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
