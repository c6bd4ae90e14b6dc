using System;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Talks to Sage's identity service for the connection's tokens. The sign-in itself happens in
    /// the connection editor's browser; exchanging its code for the tokens, and renewing an access
    /// token from a refresh token, are done here.
    /// </summary>
    public class OAuthHelper
    {
        /// <summary>
        /// Exchanges the refresh token for a new access token (and refresh token) at the token
        /// endpoint; a refused request throws with the reason Sage gives.
        /// </summary>
        public OAuthTokenResponse RenewAccessToken(string refreshToken)
        {
            var request = new RestRequest { Method = Method.Post };
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("client_id", Consts.Api.ClientId);
            request.AddParameter("refresh_token", refreshToken);

            return RequestToken(request);
        }

        /// <summary>
        /// Exchanges the code that the sign-in sent back to the redirect address for the tokens; a
        /// refused code throws with the reason Sage gives.
        /// </summary>
        public OAuthTokenResponse ExchangeCodeForToken(string code)
        {
            var request = new RestRequest { Method = Method.Post };
            request.AddParameter("grant_type", "authorization_code");
            request.AddParameter("client_id", Consts.Api.ClientId);
            request.AddParameter("code", code);
            request.AddParameter("redirect_uri", Consts.Api.RedirectUri);

            return RequestToken(request);
        }

        private OAuthTokenResponse RequestToken(RestRequest request)
        {
            var client = new RestClient(Consts.Api.TokenEndpoint);
            client.SetupRestClientFromQuaberiaSettings();

            var response = client.ExecuteAsync(request).Result;

            OAuthTokenResponse token = null;
            try
            {
                token = JsonConvert.DeserializeObject<OAuthTokenResponse>(response.Content ?? string.Empty);
            }
            catch (JsonException)
            {
            }

            if (!response.IsSuccessful || token == null || !string.IsNullOrEmpty(token.Error))
            {
                throw new Exception(token?.ErrorDescription ?? token?.Error ?? response.ErrorMessage
                    ?? $"The token endpoint returned the status code {(int)response.StatusCode}.");
            }

            return token;
        }
    }
}
