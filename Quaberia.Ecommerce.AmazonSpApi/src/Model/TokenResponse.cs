using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonSpApi.Model
{
    /// <summary>
    /// The answer of the Login with Amazon token endpoint.
    /// </summary>
    public class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Seconds the access token is valid for.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
