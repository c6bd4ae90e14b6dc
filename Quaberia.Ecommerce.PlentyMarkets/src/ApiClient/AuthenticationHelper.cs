/*
 * Gets and renews API tokens for a PlentyMarketsConnection. Each path posts to a login endpoint
 * through a PlentyMarketsRestClient and copies the returned access token, lifetime and refresh
 * token onto the connection. Login needs a username and password. RefreshAccessToken reuses the
 * stored refresh token, and only this path then saves the connection through ConnectionService.
 * Both paths share ProcessTokenResponse, so the expiry is worked out from the local clock when the
 * response is handled.
 */
using System;
using RestSharp;
using Quaberia.Ecommerce.PlentyMarkets.Helpers;
using Quaberia.Ecommerce.PlentyMarkets.Objects;
using Quaberia.Core.Connections;

namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    public static class AuthenticationHelper
    {
        public static void Login(PlentyMarketsConnection connection, string username, string password)
        {
            // The URL is checked before any request is built, so a relative or malformed address
            // fails with the same text that Open reports.
            if (string.IsNullOrEmpty(connection.Url) || !Uri.TryCreate(connection.Url, UriKind.Absolute, out _))
            {
                throw new Exception("You must specify a valid URL.");
            }

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                throw new Exception("A username and password are required to generate a token.");
            }

            var client = new PlentyMarketsRestClient(connection);
            var request = new RestRequest
            {
                Method = Method.Post,
                Resource = "login"
            };
            request.AddQueryParameter("username", username);
            request.AddQueryParameter("password", password);

            var response = client.Execute<TokenResponse>(request);
            ProcessTokenResponse(response.Data, connection);
        }

        public static void RefreshAccessToken(PlentyMarketsConnection connection)
        {
            var client = new PlentyMarketsRestClient(connection);
            var request = new RestRequest
            {
                Method = Method.Post,
                Resource = "login/refresh"
            };
            request.AddQueryParameter("refresh_token", connection.RefreshToken);

            var response = client.Execute<TokenResponse>(request);
            ProcessTokenResponse(response.Data, connection);
            using (var cSvc = new ConnectionService())
            {
                cSvc.SaveConnection(connection);
            }
        }

        private static void ProcessTokenResponse(TokenResponse response, PlentyMarketsConnection connection)
        {
            connection.AccessToken = response.accessToken;
            // expiresIn is read as seconds from now: a value of 3600 handled at 10:00 gives an
            // ExpiryDate of 11:00 local time, which IsExpired compares with DateTime.Now.
            connection.ExpiryDate = DateTime.Now.AddSeconds(response.expiresIn);
            connection.RefreshToken = response.refreshToken;
        }
    }
}
