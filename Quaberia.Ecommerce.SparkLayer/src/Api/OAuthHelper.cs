using System.Collections.Generic;

namespace Quaberia.Ecommerce.SparkLayer.Api
{
    /// <summary>
    /// Requests access tokens for a site with the client credentials grant.
    /// </summary>
    public static class OAuthHelper
    {
        public static TokenResponse GetAccessToken(string baseUrl, string siteId, string clientId, string clientSecret)
        {
            var body = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", clientId },
                { "client_secret", clientSecret }
            };

            return ApiRequest.Send<TokenResponse>("POST", baseUrl + "api/auth/token", siteId, null, body, null);
        }
    }
}
