// Stands in for the QuickBooks Online OAuth 2 client (Intuit.Ipp.OAuth2PlatformClient) with only
// the members the connector calls: the sign-in page's address, and the token endpoint's two grants
// (an authorization code for tokens, a refresh token for new tokens), sent for real over HTTPS
// with the app's client id and secret. A refused grant is answered with the service's error in
// Error (IsError is then true) and no tokens.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Intuit.Ipp.OAuth2PlatformClient
{
    public enum OidcScopes
    {
        Accounting
    }

    public class TokenResponse
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>Seconds the access token lasts.</summary>
        public long AccessTokenExpiresIn { get; set; }

        /// <summary>Seconds the refresh token lasts.</summary>
        public long RefreshTokenExpiresIn { get; set; }

        /// <summary>The service's error when the grant was refused, else null.</summary>
        public string Error { get; set; }

        public bool IsError => Error != null;
    }

    public class OAuth2Client
    {
        private const string AuthorizeEndpoint = "https://appcenter.intuit.com/connect/oauth2";
        private const string TokenEndpoint = "https://oauth.platform.intuit.com/oauth2/v1/tokens/bearer";

        private static readonly Dictionary<OidcScopes, string> ScopeNames = new Dictionary<OidcScopes, string> { [OidcScopes.Accounting] = "com.intuit.quickbooks.accounting" };

        private readonly string ClientID, ClientSecret, RedirectURI;

        /// <summary>The app's client; both environments use the one token endpoint.</summary>
        public OAuth2Client(string clientID, string clientSecret, string redirectURI, string environment)
        {
            ClientID = clientID;
            ClientSecret = clientSecret;
            RedirectURI = redirectURI;
        }

        /// <summary>The sign-in page that asks the user to grant the scopes and returns to the redirect URI with a code and the realm id.</summary>
        public string GetAuthorizationURL(List<OidcScopes> scopes)
        {
            return $"{AuthorizeEndpoint}?client_id={Uri.EscapeDataString(ClientID)}&response_type=code&scope={Uri.EscapeDataString(string.Join(" ", scopes.Select(s => ScopeNames[s])))}&redirect_uri={Uri.EscapeDataString(RedirectURI)}&state={Guid.NewGuid():N}";
        }

        public Task<TokenResponse> GetBearerTokenAsync(string code)
        {
            return RequestTokenAsync(new Dictionary<string, string> { ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = RedirectURI });
        }

        public Task<TokenResponse> RefreshTokenAsync(string refreshToken)
        {
            return RequestTokenAsync(new Dictionary<string, string> { ["grant_type"] = "refresh_token", ["refresh_token"] = refreshToken });
        }

        private async Task<TokenResponse> RequestTokenAsync(Dictionary<string, string> form)
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, TokenEndpoint) { Content = new FormUrlEncodedContent(form) })
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientID + ":" + ClientSecret)));
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    JObject json;
                    try { json = JObject.Parse(text); } catch (Newtonsoft.Json.JsonException) { json = new JObject(); }
                    if (!response.IsSuccessStatusCode)
                    {
                        return new TokenResponse { Error = $"The token request was refused ({(int)response.StatusCode}): {(string)json["error"] ?? response.ReasonPhrase}" };
                    }
                    return new TokenResponse
                    {
                        AccessToken = (string)json["access_token"],
                        RefreshToken = (string)json["refresh_token"],
                        AccessTokenExpiresIn = (long)json["expires_in"],
                        RefreshTokenExpiresIn = (long)json["x_refresh_token_expires_in"]
                    };
                }
            }
        }
    }
}
