using System;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Authentication
{
    /// <summary>
    /// The answer of the token endpoint: the bearer token and how many seconds it lasts, from
    /// which the local expiry date is set.
    /// </summary>
    public class AccessTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn
        {
            get => (int)(ExpiryDatw - DateTime.Now).TotalSeconds;
            set => ExpiryDatw = DateTime.Now.AddSeconds(value);
        }

        [JsonIgnore]
        public DateTime ExpiryDatw { get; set; }
    }
}
