/*
 * Maps an error body of the form {"error":{"type","message"}}; Execute throws using the message
 * when it is present.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class QuikflwError
    {
        [JsonProperty("error")]
        public Error Error { get; set; }

    }
    
    public class Error
    {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
    }

}
