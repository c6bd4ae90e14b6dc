/*
 * Carries out HubSpot's OAuth authorisation-code flow. It builds the scope string and the
 * authorisation URL a user opens, checks the URL the browser is redirected to, and swaps its code
 * for tokens. It also renews tokens and reads a token's metadata. Both token requests share one
 * form-encoded POST, and HTTP failures become plain exceptions whose messages come from HubSpot's
 * JSON error body where it can be read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Quaberia.CRM.HubSpot.Api.Objects;

namespace Quaberia.CRM.HubSpot
{
    /// <summary>
    /// Rules: https://developers.hubspot.com/docs/api/working-with-oauth
    /// Use available scopes to build the query list: https://developers.hubspot.com/docs/api/oauth-quickstart-guide#scopes
    /// </summary>
    internal static class OAuthHelper
    {
        /// <summary>
        /// Builds a single scope string to be used in the authorisation url, and when spinning up the app in the developer console
        /// </summary>
        /// <param name="objectList">Scopes for standard and custom objects - use the Initial Scope part of the list - must be space delimited</param>
        /// <param name="otherList">Scopes that aren't objects that you want included - must be space delimited</param>
        /// <returns></returns>
        public static String BuildScope(String objectList, String otherList)
        {
            // Empty entries are dropped, so repeated spaces add no blank scopes. Each object
            // yields a read and a write scope, with all reads first, e.g. "contacts deals" gives
            // crm.objects.contacts.read crm.objects.deals.read crm.objects.contacts.write
            // crm.objects.deals.write.
            var objects = objectList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            String objectScopesRead = String.Join(" ", objects.Select(o => "crm.objects." + o + ".read"));
            String objectScopesWrite = String.Join(" ", objects.Select(o => "crm.objects." + o + ".write"));

            // Other scopes are rejoined as given. Neither list may be null, as Split is called on
            // both.
            var others = otherList.Split(' ');
            String otherScopes = String.Join(" ", others);

            // Trim removes the separators left at the ends when either list is empty, e.g. objects
            // "" and others "oauth" give just oauth.
            return $"{objectScopesRead} {objectScopesWrite} {otherScopes}".Trim();
        }

        public static String GetAuthorisationUrl(String clientId, String redirectUri, String scope, String optionalScope = null, String state = null)
        {
            var queryParams = new Dictionary<String, String>
            {
                { "client_id", clientId },
                { "redirect_uri", redirectUri },
                { "scope", scope },
            };

            // Optional scope and state are sent only when non-empty; a state passed here is the
            // value ExchangeCodeForToken later compares against.
            if (!String.IsNullOrEmpty(optionalScope)) queryParams.Add("optional_scope", optionalScope);
            if (!String.IsNullOrEmpty(state)) queryParams.Add("state", state);

            return $"https://app.hubspot.com/oauth/authorize?{DictionaryToQueryString(queryParams)}";
        }

        public static OAuthTokenResponse ExchangeCodeForToken(Uri browserUrl, String clientId, String clientSecret, String redirectUri, String state = null)
        {
            var code = HttpUtility.ParseQueryString(browserUrl.Query);

            if (code["error"] != null)
            {
                if (code["error_description"] != null) throw new Exception($"{code["error"]} - {code["error_description"]}");
                else throw new Exception($"{code["error"]}");
            }

            // The state check runs only when the caller supplies one. A state missing from the URL
            // also fails, since null never equals a non-empty string.
            if (!String.IsNullOrEmpty(state))
            {
                // Make sure the returned state matches what was passed in
                if (code["state"] != state) throw new Exception("The state value received from HubSpot does not match the expected value, so Quaberia has rejected the token that was generated");
            }

            if (code["code"] == null) throw new Exception("The browser URL does not contain a code");

            return GetToken(new Dictionary<String, String>
            {
                { "grant_type", "authorization_code" },
                { "client_id", clientId },
                { "client_secret", clientSecret },
                { "redirect_uri", redirectUri },
                { "code", code["code"] }
            });
        }

        /// <summary>
        /// Uses the refresh_token grant through the same token request as the code exchange, so
        /// both returned tokens are checked the same way.
        /// </summary>
        public static OAuthTokenResponse RenewToken(String refreshToken, String clientId, String clientSecret, String redirectUri)
        {
            return GetToken(new Dictionary<String, String>
            {
                { "grant_type", "refresh_token" },
                { "client_id", clientId },
                { "client_secret", clientSecret },
                { "redirect_uri", redirectUri },
                { "refresh_token", refreshToken }
            });
        }

        private static OAuthTokenResponse GetToken(Dictionary<String, String> formData)
        {
            var request = (HttpWebRequest)WebRequest.Create("https://api.hubapi.com/oauth/v1/token");
            var formContent = DictionaryToQueryString(formData);
            // ASCII suffices because EscapeDataString leaves only ASCII characters in the values
            // and the keys are fixed ASCII names. ContentLength is set from these bytes before the
            // body is written.
            var bytes = Encoding.ASCII.GetBytes(formContent);

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bytes.Length;

            // The request stream is closed before GetResponse, which sends the body and waits for
            // HubSpot's reply.
            using (var requestStream = request.GetRequestStream()) requestStream.Write(bytes, 0, bytes.Length);

            try
            {
                var tokenResponse = DeserializeResponse<OAuthTokenResponse>(request.GetResponse() as HttpWebResponse);
                // A reply lacking either token counts as failure. This exception is not a
                // WebException, so it passes out unchanged.
                if (String.IsNullOrEmpty(tokenResponse.AccessToken) || String.IsNullOrEmpty(tokenResponse.RefreshToken)) throw new Exception("HubSpot did not return a token");

                return tokenResponse;
            }
            catch (WebException wex)
            {
                throw new Exception(ProcessWebException(wex));
            }
        }

        public static OAuthTokenMetaData GetAccessTokenMetaData(String accessToken)
        {
            // The token goes into the path without escaping.
            var request = (HttpWebRequest)WebRequest.Create($"https://api.hubapi.com/oauth/v1/access-tokens/{accessToken}");
            request.Method = "GET";

            try
            {
                var metaData = DeserializeResponse<OAuthTokenMetaData>(request.GetResponse() as HttpWebResponse);

                return metaData;
            }
            catch (WebException wex)
            {
                throw new Exception(ProcessWebException(wex));
            }
        }

        private static String DictionaryToQueryString(Dictionary<String, String> queryParams)
        {
            // Values are percent-encoded but keys are not, e.g. scope "a b" becomes scope=a%20b.
            return String.Join("&", queryParams.Select(kvp => kvp.Key + "=" + Uri.EscapeDataString(kvp.Value)));
        }

        private static T DeserializeResponse<T>(HttpWebResponse response)
        {
            T responseObject;
            using (var stream = response.GetResponseStream())
            using (var streamReader = new StreamReader(stream))
            using (var jsonTextReader = new JsonTextReader(streamReader))
            {
                responseObject = new JsonSerializer().Deserialize<T>(jsonTextReader);
            }
            return responseObject;
        }

        private static String ProcessWebException(WebException wex)
        {
            HttpWebResponse response = wex.Response as HttpWebResponse;
            // No response means no HTTP reply arrived, such as on a connection failure, so only
            // the exception message is available.
            if (response == null) return wex.Message;
            try
            {
                var errorResponse = DeserializeResponse<ErrorResponse>(response);
                return errorResponse.ToString();
            }
            catch (Exception)
            {
                // If the body is not a readable error, this falls back to the numeric and named
                // status, e.g. 401 Unauthorized.
                return $"{(Int32)response.StatusCode} {response.StatusCode}";
            }
        }
    }
}
