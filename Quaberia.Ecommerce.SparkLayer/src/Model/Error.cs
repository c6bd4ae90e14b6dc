using Newtonsoft.Json;

namespace Quaberia.Ecommerce.SparkLayer.Model
{
    /// <summary>
    /// One of the errors listed in an error response.
    /// </summary>
    public class Error
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("property")]
        public string Property { get; set; }
    }
}
