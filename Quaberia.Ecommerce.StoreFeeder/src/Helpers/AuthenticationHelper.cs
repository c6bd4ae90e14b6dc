/*
 * Trades a username, password and API key for an access token by sending a password-grant request
 * to the "token" endpoint. The result comes back as a tuple instead of an exception, so callers
 * such as StoreFeederConnection.Open can pass the message on directly.
 */
using System;
using System.Web;
using Quaberia.Ecommerce.StoreFeeder.API;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Authentication;
using RestSharp;
using Method = RestSharp.Method;
using RestRequest = RestSharp.RestRequest;
using DataFormat = RestSharp.DataFormat;

namespace Quaberia.Ecommerce.StoreFeeder.Helpers
{
    public static class AuthenticationHelper
    {
        /// <summary>
        /// On success the message is null. On failure the token is null, the expiry is
        /// DateTime.MinValue and the message explains why. The message is empty when the server
        /// answered without a token.
        /// </summary>
        public static (bool isValid, string accessToken, DateTime expiryDate, string message) GetAccessToken(string username, string password, string apiKey)
        {
            var message = "";

            if (IsValid(username, password, apiKey))
            {
                try
                {
                    var client = new StoreFeederClient();
                    var request = new RestRequest("token", Method.Post);

                    // Username and password are URL-encoded so that characters like '&' or '='
                    // cannot split the form fields. For example, "a&b" is sent as "a%26b".
                    request.AddStringBody($"grant_type=password&username={HttpUtility.UrlEncode(username)}&password={HttpUtility.UrlEncode(password)}&client_id={apiKey}", DataFormat.None);

                    var response = client.Execute<AccessTokenResponse>(request);

                    if (response != null && response.Data != null && !string.IsNullOrEmpty(response.Data.AccessToken))
                    {
                        return (true, response.Data.AccessToken, response.Data.ExpiryDatw, null);
                    }
                }
                catch (Exception exception)
                {
                    message = exception.Message;
                }
            }
            else
            {
                message = "Please make sure you have entered your username, password and API key.";
            }

            // Reached when any input is blank, the call threw, or the response held no token.
            return (false, null, DateTime.MinValue, message);
        }

        /// <summary>
        /// Whitespace-only values pass this check. Only null or empty strings fail.
        /// </summary>
        public static bool IsValid(string username, string password, string apiKey)
        {
            return !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(apiKey);
        }
    }
}
