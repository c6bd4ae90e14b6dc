/*
 * Implements the OAuth 2.0 authorisation-code flow against Xero's identity service and lists the
 * organisations that a token can reach. A caller generates a state value and sends the user to the
 * URL from GetAuthenticationUrl. The caller then reads code and state back from the redirect with
 * ParseRedirectUri. The code is exchanged for tokens, and later a refresh token is swapped for new
 * tokens, through a shared form-encoded POST. That POST turns Xero error responses into exceptions
 * with readable messages. GetTenants uses an access token to list connections and fetches each
 * tenant's organisation ID and name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero.Helpers
{
    public static class OAuth2Helper
    {
        /// <summary>
        /// A random GUID string. It is sent in the authorisation URL and comes back in the
        /// redirect's state parameter.
        /// </summary>
        public static string GenerateState()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The offline_access scope is what makes Xero issue a refresh token alongside the access
        /// token. prompt=login makes the user sign in even if a session exists. Each value is
        /// URL-encoded separately.
        /// </summary>
        public static string GetAuthenticationUrl(string clientId, string redirectUri, string state)
        {
            return $"https://login.xero.com/identity/connect/authorize?client_id={HttpUtility.UrlEncode(clientId)}" +
                $@"&scope={HttpUtility.UrlEncode("offline_access accounting.transactions accounting.settings accounting.contacts accounting.attachments")}" +
                $"&redirect_uri={HttpUtility.UrlEncode(redirectUri)}" +
                $"&state={HttpUtility.UrlEncode(state)}" +
                $"&prompt=login&response_type=code";
        }

        /// <summary>
        /// NameValueCollection returns null for a missing key, so a redirect without code or state
        /// yields null for that output.
        /// </summary>
        public static void ParseRedirectUri(Uri redirectUri, out string code, out string state)
        {
            var query = HttpUtility.ParseQueryString(redirectUri.Query);
            code = query["code"];
            state = query["state"];
        }

        /// <summary>
        /// Uses the public Xero API to exchange an OAuth 2.0 authorisation code for an access token
        /// </summary>
        /// <param name="clientId">The client ID of a Xero private app</param>
        /// <param name="clientSecret">The client secret of a Xero private app</param>
        /// <param name="code">The authorisation code created when the user logged into Xero using the authorisation link</param>
        /// <param name="redirectUri">The redirect URI of a Xero private app</param>
        public static TokenResponse ExchangeAuthorizationCodeForToken(string clientId, string clientSecret, string code, string redirectUri)
        {
            // Under OAuth 2.0, redirect_uri must match the value used in the authorisation URL, or
            // the exchange is rejected.
            var parameters = new NameValueCollection
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", redirectUri }
            };

            return GetTokens(clientId, clientSecret, parameters);
        }

        /// <summary>
        /// Uses the public Xero API to get a new access and refresh token using an existing refresh token
        /// </summary>
        /// <param name="clientId">The client ID of a Xero private app</param>
        /// <param name="clientSecret">The client secret of a Xero private app</param>
        /// <param name="refreshToken">The refresh token to use</param>
        public static TokenResponse RefreshAccessToken(string clientId, string clientSecret, string refreshToken)
        {
            var parameters = new NameValueCollection
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken }
            };

            return GetTokens(clientId, clientSecret, parameters);
        }

        /// <summary>
        /// Posts the parameters form-encoded with HTTP Basic client credentials and deserialises
        /// the JSON reply into a TokenResponse. Only WebException is caught and rewritten, so other
        /// failures, such as JSON errors, propagate unchanged.
        /// </summary>
        private static TokenResponse GetTokens(string clientId, string clientSecret, NameValueCollection parameters)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create("https://identity.xero.com/connect/token");

                var keyValuePairs = new List<string>();
                // Only the values are escaped; the keys are fixed strings. For a refresh this
                // produces grant_type=refresh_token&refresh_token=<escaped token>.
                foreach (string key in parameters)
                {
                    keyValuePairs.Add($"{key}={Uri.EscapeDataString(parameters[key])}");
                }

                // Escaped values consist of ASCII characters only, so ASCII encoding keeps the
                // body intact.
                byte[] byteData = Encoding.ASCII.GetBytes(string.Join("&", keyValuePairs));

                request.Method = "POST";
                request.Headers["Authorization"] = $"Basic {$"{clientId}:{clientSecret}".Base64Encode()}";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteData.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(byteData, 0, byteData.Length);
                }

                // HttpWebRequest throws WebException for non-success status codes, which routes
                // Xero's error replies into the catch block below.
                var response = (HttpWebResponse)request.GetResponse();

                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return JsonConvert.DeserializeObject<TokenResponse>(reader.ReadToEnd());
                }
            }
            catch (WebException ex)
            {
                // errorCode stays null when there is no response, for example on a connection
                // failure, or when the body has no readable "error" field.
                string errorCode = null;
                var body = "";
                if (ex.Response != null)
                {
                    using (var errorStream = ex.Response.GetResponseStream())
                        using (var reader = new StreamReader(errorStream))
                        {
                            body = reader.ReadToEnd();
                            // A body that is not JSON is ignored here, so errorCode stays null and
                            // the raw body is used in the message instead.
                            try
                            {
                                errorCode = (string)JObject.Parse(body)["error"];
                            }
                            catch
                            {
                            }
                        }
                }

                var message = "Failed to get a token from Xero.";
                if (errorCode != null)
                {
                    switch (errorCode)
                    {
                        case "invalid_client":
                            {
                                message += "The client ID and/or secret are incorrect";
                                break;
                            }
                        case "invalid_grant":
                            {
                                message += "The refresh token has expired or is no longer valid. Please generate a new one via the connection manager";
                                break;
                            }
                        case "unauthorized_client":
                            {
                                // On a refresh request there is no redirect_uri parameter, so the
                                // indexer yields null and nothing is inserted.
                                message += $@"Please ensure the redirect URI in your private app is set to {parameters["redirect_uri"]}";
                                break;
                            }
                        default:
                            {
                                // Error codes not listed above are appended exactly as Xero sent
                                // them.
                                message += errorCode;
                                break;
                            }
                    }

                    throw new Exception(message);
                }
                else
                {
                    // Without an error code the raw body is included. The body is empty when no
                    // response was received.
                    message += $"The response was: {body}";
                    throw new Exception(message);
                }
            }
        }

        /// <summary>
        /// Makes one connections request and then one organisation request per tenant. The returned
        /// list follows the order of the connections. Web errors here are not caught and reach the
        /// caller.
        /// </summary>
        public static List<Organisation> GetTenants(string accessToken)
        {
            var request = (HttpWebRequest)WebRequest.Create("https://api.xero.com/connections");
            request.Method = "GET";
            request.Headers["Authorization"] = $"Bearer {accessToken}";

            List<Tenant> tenants;
            var response = (HttpWebResponse)request.GetResponse();
            using (var stream = new StreamReader(response.GetResponseStream()))
            {
                var body = stream.ReadToEnd();
                tenants = JsonConvert.DeserializeObject<List<Tenant>>(body);
            }

            var organisations = new List<Organisation>();
            foreach (var tenant in tenants)
            {
                organisations.Add(GetOrganisation(accessToken, tenant.TenantId));
            }

            return organisations;
        }

        /// <summary>
        /// The Xero-tenant-id header selects which connected organisation the request reads. Only
        /// the first entry of the Organisations array is used.
        /// </summary>
        private static Organisation GetOrganisation(string accessToken, string tenantId)
        {
            var request = (HttpWebRequest)WebRequest.Create("https://api.xero.com/api.xro/2.0/organisation");
            request.Method = "GET";
            request.Headers["Authorization"] = $"Bearer {accessToken}";
            request.Headers["Xero-tenant-id"] = tenantId;

            var response = (HttpWebResponse)request.GetResponse();
            using (var stream = new StreamReader(response.GetResponseStream()))
            {
                var body = JObject.Parse(stream.ReadToEnd());

                return new Organisation
                {
                    Id = (string)body["Organisations"][0]["OrganisationID"],
                    Name = (string)body["Organisations"][0]["Name"]
                };
            }
        }
    }
}
