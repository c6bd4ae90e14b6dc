/*
 * Runs the OAuth 2.0 authorization-code flow for the Business Central API against the Microsoft
 * identity platform endpoints. GetAuthenticationUrl builds the sign-in URL around a state from
 * GenerateState. The code returned after sign-in goes to ExchangeAuthorizationCodeForToken, and
 * RefreshAccessToken later renews the tokens. Both token methods fill a form of grant fields and
 * pass it to GetToken, which adds the resource and client credentials, posts the form and parses
 * the JSON reply into a TokenResponse.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Helpers
{
    internal class OAuthHelper
    {
        private const string AuthorizeUrlEndpoint = "https://login.microsoftonline.com/common/oauth2/authorize";
        private const string TokenUrlEndpoint = "https://login.microsoftonline.com/common/oauth2/token";
        private const string ResourceId = "https://api.businesscentral.dynamics.com";
        private const string ClientId = "<client-id>";
        private const string ClientSecret = "<client-secret>";
        private const string AuthorizationScopes = "user.read";
        private const string RedirectUrl = "https://login.microsoftonline.com/common/oauth2/nativeclient";

        /// <summary>
        /// Each call makes a new random GUID, so every sign-in request carries a state value that
        /// the redirect must echo back unchanged.
        /// </summary>
        public static string GenerateState()
        {
            return System.Guid.NewGuid().ToString();
        }

        public static string GetAuthenticationUrl(string state)
        {
            // prompt=login shows the sign-in page even when a session exists, and
            // response_type=code asks for an authorization code, not a token.
            return AuthorizeUrlEndpoint + "?resource=" + ResourceId + "&client_id=" + HttpUtility.UrlEncode(ClientId) + "&scope=" + HttpUtility.UrlEncode(AuthorizationScopes) + "&redirect_uri=" + HttpUtility.UrlEncode(RedirectUrl) + "&state=" + HttpUtility.UrlEncode(state) + "&prompt=login&response_type=code";
        }
        
        public static TokenResponse ExchangeAuthorizationCodeForToken(string code)
        {
            var parameters = new NameValueCollection();
            parameters["code"] = code;
            parameters["grant_type"] = "authorization_code";
            // OAuth requires this redirect URI to equal the one sent in the authorization URL, so
            // both read RedirectUrl.
            parameters["redirect_uri"] = RedirectUrl; 
            return GetToken(parameters);
        }

        public static TokenResponse RefreshAccessToken(string refreshToken)
        {
            var parameters = new NameValueCollection();
            parameters["refresh_token"] = refreshToken;
            parameters["grant_type"] = "refresh_token";
            parameters["scopes"] = AuthorizationScopes;
            return GetToken(parameters);
        }

        private static TokenResponse GetToken(NameValueCollection parameters)
        {
            // Add appends values, so these keys must not already be in the collection; the
            // caller's collection is changed in place.
            parameters.Add("resource", ResourceId);
            parameters.Add("client_id", ClientId);
            parameters.Add("client_secret", ClientSecret);

            using (WebClient wc = new WebClient())
            {
                try
                {
                    // Posts the fields form-encoded. A non-success status surfaces as a
                    // WebException, which is handled below.
                    var responseData = wc.UploadValues(TokenUrlEndpoint, parameters);
                    string responseString = Encoding.Default.GetString(responseData);
                    return JsonConvert.DeserializeObject<TokenResponse>(responseString);
                }
                catch (WebException ex)
                {
                    // The message prefers the OAuth error code from a JSON body. It falls back to
                    // the raw body when that is not JSON or has no error field, and with no
                    // response at all it keeps the WebException as the inner exception.
                    string error = null;
                    if (ex.Response != null)
                    {
                        string responseString;
                        using (var stream = ex.Response.GetResponseStream())
                        using (var reader = new StreamReader(stream))
                        {
                            responseString = reader.ReadToEnd();
                            try
                            {
                                error = (string)JObject.Parse(responseString)["error"];
                            }
                            catch { }
                        }

                        if (error != null)
                        {
                            throw new Exception("Failed to get a token from Dynamics 365 Business Central: " + error);
                        }
                        else
                        {
                            throw new Exception("Failed to get a token from Dynamics 365 Business Central, the response was: " + responseString);
                        }
                    }
                    else
                    {
                        throw new Exception("Failed to get a token from Dynamics 365 Business Central", ex);
                    }
                }
            }
        }
    }
}
