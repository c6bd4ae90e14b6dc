/*
 * Requests an OAuth access token using the password grant, by posting a URL-encoded form to the
 * token endpoint under the given base URL and blocking until the reply arrives. A successful reply
 * is deserialised into a TokenResponse. Any other status throws an Exception whose message is the
 * JSON "error_description" when there is one, and otherwise the status and body. Failures
 * surfacing from the blocking waits as AggregateException are unwrapped, so callers see the inner
 * exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Api
{
    internal static class AuthenticationHelper
    {
        public static TokenResponse GetAccessToken(Uri baseUrl, string username, string password)
        {
            try
            {
                // create the url-encoded form body
                FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "password" },
                    { "client_id", Consts.Api.ClientId },
                    { "username", username },
                    { "password", password }
                });

                // make the request
                using (HttpClient client = new HttpClient())
                {
                    // The endpoint is relative, so it is resolved against baseUrl by standard URI
                    // rules. A base ending in "/" keeps its whole path, while a base without a
                    // trailing slash loses its last path segment.
                    var httpResponse = client.PostAsync(new Uri(baseUrl, Consts.Api.OAuthEndpoint), content).Result;
                    string responseContent = httpResponse.Content.ReadAsStringAsync().Result;

                    // deserialise the response if it was successful
                    if (httpResponse.IsSuccessStatusCode)
                    {
                        return JsonConvert.DeserializeObject<TokenResponse>(responseContent);
                    }
                    else
                    {
                        // there was an error - attempt to extract a proper error message from the response content
                        string errorMessage = null;
                        // A body that is not JSON makes JObject.Parse throw. The empty catch lets
                        // the status-based fallback message below be used instead.
                        try
                        {
                            JObject errorResponse = JObject.Parse(responseContent);
                            if (errorResponse["error_description"] != null)
                            {
                                errorMessage = (string)errorResponse["error_description"];
                            }
                        }
                        catch { }

                        // if we couldn't get a proper error message, throw an exception describing the HTTP response
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            // For example, a 401 reply gives "401 Unauthorized - " followed by the
                            // raw response body.
                            errorMessage = $"{(int)httpResponse.StatusCode} {httpResponse.ReasonPhrase} - {responseContent}";
                        }
                        throw new Exception(errorMessage);
                    }
                }
            }
            catch (AggregateException ae)
            {
                // The .Result calls above wrap failures in AggregateException, so the inner
                // exception is rethrown.
                throw ae.InnerException;
            }
        }
    }
}
