using System;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Talks to Sage's identity service for the connection's tokens. The sign-in itself happens in
    /// the connection editor's browser; renewing an access token from a refresh token is done here.
    /// </summary>
    public class OAuthHelper
    {
        /// <summary>
        /// Exchanges the refresh token for a new access token (and refresh token) at the token
        /// endpoint; a refused request throws with the reason Sage gives.
        /// </summary>
        public OAuthTokenResponse RenewAccessToken(string refreshToken)
        {
            var client = new RestClient(Consts.Api.TokenEndpoint);
            client.SetupRestClientFromQuaberiaSettings();

            var request = new RestRequest { Method = Method.Post };
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("client_id", Consts.Api.ClientId);
            request.AddParameter("refresh_token", refreshToken);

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
