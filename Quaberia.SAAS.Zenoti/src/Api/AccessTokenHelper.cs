/*
 * Exchanges an account name, username and password for an access token by posting them as a
 * form-encoded password grant and reading the JSON reply into an AuthenticationResponse. The call
 * blocks the calling thread until the reply arrives.
 */
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Quaberia.SAAS.Zenoti.Model;

namespace Quaberia.SAAS.Zenoti.Api
{
    internal static class AccessTokenHelper
    {
        internal static AuthenticationResponse GetAccessToken(string accountName, string username, string password)
        {
            var data = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("username", username),
                new KeyValuePair<string, string>("password", password),
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("clientid", accountName)
            });

            var client = new HttpClient();
            var response = client.PostAsync("https://api.zenoti.com/Token", data).Result;
            // A non-2xx status throws HttpRequestException here, so a rejected login never reaches
            // deserialization.
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<AuthenticationResponse>(response.Content.ReadAsStringAsync().Result);
        }
    }
}
