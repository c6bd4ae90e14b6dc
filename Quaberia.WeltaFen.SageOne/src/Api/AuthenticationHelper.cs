using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using WeltaFen.SageOne.Api.Objects;

namespace WeltaFen.SageOne.Api
{
    /// <summary>
    /// Exchanges a sign-in's authorization code, or a refresh token, for new tokens at the token
    /// endpoint.
    /// </summary>
    public static class AuthenticationHelper
    {
        public static AccessTokenResponse GetAccessToken(string authorizationCode)
        {
            return RequestToken($"grant_type=authorization_code&code={HttpUtility.UrlEncode(authorizationCode)}&redirect_uri={HttpUtility.UrlEncode(Consts.Api.RedirectUri)}");
        }

        public static AccessTokenResponse GetRefreshToken(string refreshToken)
        {
            return RequestToken($"grant_type=refresh_token&refresh_token={HttpUtility.UrlEncode(refreshToken)}");
        }

        private static AccessTokenResponse RequestToken(string grant)
        {
            var request = (HttpWebRequest)WebRequest.Create(Consts.Api.TokenUrl);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Accept = "application/json";
            var body = Encoding.UTF8.GetBytes($"{grant}&client_id={HttpUtility.UrlEncode(Consts.Api.ClientId)}&client_secret={HttpUtility.UrlEncode(Consts.Api.ClientSecret)}");
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);

            string text;
            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream())) text = reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                using (var reader = new StreamReader(response.GetResponseStream())) text = reader.ReadToEnd();
                throw new Exception($"{(int)response.StatusCode} {response.StatusDescription}: {text}", ex);
            }

            // The expiry moments are worked out from the lifetimes the endpoint gives, in seconds.
            var token = JsonConvert.DeserializeObject<AccessTokenResponse>(text);
            token.expires = DateTime.Now.AddSeconds(token.expires_in);
            token.refresh_token_expires = DateTime.Now.AddSeconds(token.refresh_token_expires_in);
            return token;
        }
    }
}
