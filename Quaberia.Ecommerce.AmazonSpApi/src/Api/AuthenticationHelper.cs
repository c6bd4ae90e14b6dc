using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// The Login with Amazon token calls: a refresh token for the code of a finished sign-in, and
    /// an access token for a refresh token.
    /// </summary>
    public static class AuthenticationHelper
    {
        public static TokenResponse GetAccessToken(string refreshToken)
        {
            return RequestToken(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken },
                { "client_id", Consts.AppId }
            });
        }

        public static TokenResponse GetRefreshToken(string authorizationCode)
        {
            return RequestToken(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", authorizationCode },
                { "redirect_uri", Consts.Api.RedirectUrl },
                { "client_id", Consts.AppId }
            });
        }

        /// <summary>
        /// Posts the form to the token endpoint; a refusal throws with the endpoint's description.
        /// </summary>
        private static TokenResponse RequestToken(Dictionary<string, string> fields)
        {
            var client = new RestClient(Consts.Api.LwaTokenEndpoint);
            client.SetupRestClientFromQuaberiaSettings();

            var request = new RestRequest(string.Empty, Method.Post);
            foreach (var field in fields)
            {
                request.AddParameter(field.Key, field.Value);
            }

            var response = client.ExecuteAsync(request, new CancellationToken()).Result;

            if (!response.IsSuccessful)
            {
                string message = response.ErrorException?.Message ?? $"The token request failed with the status code {(int)response.StatusCode}";
                try
                {
                    var error = JObject.Parse(response.Content);
                    message = (string)error["error_description"] ?? (string)error["error"] ?? message;
                }
                catch (Exception)
                {
                    // The body is not JSON, so the status is reported.
                }
                throw new Exception(message);
            }

            return JsonConvert.DeserializeObject<TokenResponse>(response.Content);
        }
    }
}
