using Newtonsoft.Json;

namespace Quaberia.Ecommerce.SparkLayer.Api
{
    /// <summary>
    /// The answer of the token endpoint: the access token and how many seconds it lasts.
    /// </summary>
    public class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
