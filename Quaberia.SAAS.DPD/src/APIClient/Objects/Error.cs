/*
 * Holds one entry of a DPD response's "error" field; DPDConnection turns Code and Message into
 * "code - message" lines for its error text.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects
{
    public class Error
    {
        [JsonProperty("errorAction")]
        public string Action { get; set; }
        [JsonProperty("errorCode")]
        public string Code { get; set; }
        [JsonProperty("errorMessage")]
        public string Message { get; set; }
        [JsonProperty("errorObj")]
        public string Object { get; set; }
        [JsonProperty("errorType")]
        public string Type { get; set; }
    }
}
