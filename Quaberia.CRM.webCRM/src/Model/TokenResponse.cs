/*
 * Holds the fields of a token reply, each read by Json.NET from the JSON key of the same name.
 */
using Newtonsoft.Json;
using RestSharp;

namespace Quaberia.CRM.webCRM.Model
{
    /// <summary>
    /// Has no access modifier, so it is internal and usable only within this assembly.
    /// </summary>
    class TokenResponse
    {
        [JsonProperty("AccessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("RefreshToken")]
        public string RefreshToken { get; set; }

        [JsonProperty("Error")]
        public string Error { get; set; }

        [JsonProperty("ErrorDescription")]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// IsError and ExpiresIn are not nullable. If the key is absent they read as false and 0.
        /// </summary>
        [JsonProperty("IsError")]
        public bool IsError { get; set; }

        [JsonProperty("ExpiresIn")]
        public long ExpiresIn { get; set; }

        [JsonProperty("TokenType")]
        public string TokenType { get; set; }
    }
}
