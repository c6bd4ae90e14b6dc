/*
 * Wraps a RestSharp client for the WordPress REST API. It rewrites each request's resource to suit
 * the site's permalink mode, runs the request synchronously, and turns any response other than 200
 * or 201 into an exception. Execute is the core: Execute<T>, Get, Post and Put all build a request
 * with a namespace and resource and pass it through Execute, then read the deserialized Data. Both
 * the base URL and the per-request rewriting depend on whether the endpoint carries a rest_route
 * query. Discover probes a URL's Link header for the API root and then lists that root's
 * namespaces.
 */
using System;
using System.Linq;
using System.Net;
using Quaberia.Core;
using Quaberia.SAAS.WordPress.Client.Objects;
using RestSharp;
using RestSharp.Serializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using System.Collections.Generic;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.WordPress.Client
{
    public class WordPressApiClient : RestClient, IQuaberiaRestClient
    {
        /// <summary>
        /// Null when the client is built through the private constructor, as Discover does; a 401
        /// then falls through to the plain exceptions instead of ConnectionException.
        /// </summary>
        private readonly WordPressConnection _connection;
        private readonly IRestSerializer _serializer;
        /// <summary>
        /// Kept as the raw string so that Execute can parse it again for its query and last path
        /// segment.
        /// </summary>
        private readonly string _endpoint;

        public Uri BaseUrl
        {
            get
            {
                // Recomputed from the endpoint string on every read.
                return GetBaseUrl(_endpoint);
            }
        }

        public bool SaveAPIDataToFile { get; set; }

        /// <summary>
        /// The private constructor runs first and sets the base URL, proxy and serializer; only
        /// then does the connection become the authenticator.
        /// </summary>
        public WordPressApiClient(WordPressConnection connection) : this(connection.ApiEndpoint, new WordPressJsonSerializer())
        {
            _connection = connection;
            Authenticator = _connection;
        }

        public WordPressApiClient(WordPressConnection connection, IRestSerializer serializer) : this(connection.ApiEndpoint, serializer)
        {
            _connection = connection;
            Authenticator = _connection;
        }

        private WordPressApiClient(string endpoint, IRestSerializer serializer) : base(GetBaseUrl(endpoint))
        {
            _serializer = serializer;
            _endpoint = endpoint;

            // configure the proxy server (if any)
            this.SetupRestClientFromQuaberiaSettings();

            // use the custom serializer
            this.UseSerializer(() =>
            {
                return _serializer;
            });
        }

        /// <summary>
        /// With plain permalinks the endpoint is a script path plus ?rest_route=, so the query and
        /// the last segment are dropped. For a path /blog/index.php the segments are "/", "blog/"
        /// and "index.php", and the loop keeps the first two, giving the authority plus "/blog/".
        /// Otherwise the endpoint is used whole.
        /// </summary>
        private static Uri GetBaseUrl(string apiEndpoint)
        {
            Uri endpoint = new Uri(apiEndpoint);
            if (!PrettyPermalinksEnabled(endpoint))
            {
                string baseUrl = endpoint.GetLeftPart(UriPartial.Authority);
                for (int i = 0; i < endpoint.Segments.Length - 1; i++)
                {
                    baseUrl += endpoint.Segments[i];
                }
                return new Uri(baseUrl);
            }
            else
                return endpoint;
        }

        public static bool PrettyPermalinksEnabled(Uri endpoint)
        {
            // A substring test, so any query that holds "rest_route=" counts as plain permalinks.
            return !endpoint.Query.Contains("rest_route=");
        }

        public RestResponse Execute(RestRequest request)
        {
            request.RequestFormat = DataFormat.Json;

            // take a snapshot of the original resource value, so that we can restore it after.
            Uri endpoint = new Uri(_endpoint);
            // Execute changes Resource on the caller's request, so the original is restored after
            // the call.
            string originalRequestResource = request.Resource;

            // wordpress uses "pretty permalinks" unless the user opts out
            // https://wordpress.org/support/article/using-permalinks/#pretty-permalinks
            if (!PrettyPermalinksEnabled(endpoint))
            {
                // put the path and resource in the query string
                string resource = request.Resource ?? string.Empty;
                // A slash is added only when the namespace doesn't end with one and the resource
                // doesn't start with one: "wp/v2" and "posts" become "wp/v2/posts".
                if (request is WordPressRequest && !string.IsNullOrEmpty(((WordPressRequest)request).Namespace))
                {
                    string nameSpace = ((WordPressRequest)request).Namespace;
                    if (nameSpace.EndsWith("/") || resource.StartsWith("/"))
                    {
                        resource = nameSpace + resource;
                    }
                    else
                    {
                        resource = nameSpace + "/" + resource;
                    }
                }

                // rest_route values start with a slash, so "wp/v2/posts" becomes "/wp/v2/posts";
                // an empty resource becomes "/".
                if (!resource.StartsWith("/"))
                {
                    resource = "/" + resource;
                }

                request.AddQueryParameter("rest_route", resource);
                // The request then targets only the endpoint's last segment, such as the script
                // name, relative to a base URL that already holds the rest of the path.
                request.Resource = endpoint.Segments.Last();
            }
            // put the namespace and resource back together
            else if (request is WordPressRequest && !string.IsNullOrEmpty(((WordPressRequest)request).Namespace))
            {
                // With pretty permalinks the namespace and resource are always joined with exactly
                // one added slash.
                request.Resource = ((WordPressRequest)request).Namespace + "/" + request.Resource;
            }

            request.SaveToFile(this, "WordPress");

            // execute the actual request
            RestResponse response = ExecuteAsync(request).Result;

            request.SaveToFile(this, "WordPress");

            // put the resource back the way we found it
            request.Resource = originalRequestResource;

            // Only 200 and 201 count as success; any other status, including other 2xx codes, ends
            // in an exception.
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
            {
                // if there is no content then there is nothing to do but throw the exception
                if(string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    // With no body to inspect, the transport exception from RestSharp is thrown
                    // directly.
                    throw response.ErrorException;
                }

                // try to deserialize as a wordpress error
                Error wordpressError = null;
                try
                {
                    // The error handler marks every JSON error as handled, so a body that isn't a
                    // WordPress error usually yields a partly filled or null Error; the catch
                    // covers anything still thrown, such as a null body.
                    wordpressError = JsonConvert.DeserializeObject<Error>(response.Content, new JsonSerializerSettings() { Error = IgnoreDeserializationError });
                }
                catch(Exception)
                {
                    // ignore it
                }

                // A WordPress error is used only when it has a non-empty message; otherwise the
                // status-code message below applies.
                if (wordpressError != null && !string.IsNullOrEmpty(wordpressError.message))
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        // this error has specific reasons not to be saved for later use
                        throw new ConnectionException(wordpressError.ToString(), _connection);
                    }
                    else
                    {
                        throw new WordPressException(wordpressError);
                    }
                }
                else
                {
                    // throw a generic message
                    string msg = string.Format("WordPress responded with status code {0} ({1})", (int)response.StatusCode, response.StatusCode.ToString());
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        // this error has specific reasons not to be saved for later use
                        throw new ConnectionException(msg, _connection);
                    }
                    else
                    {
                        throw new Exception(msg);
                    }
                }
            }

            return response;
        }

        public RestResponse<T> Execute<T>(RestRequest request) where T : new()
        {
            // Execute has already thrown on failure statuses, so this only turns the body into
            // Data using the RestSharp deserialize extension and the configured serializer.
            return this.Deserialize<T>(Execute(request));
        }

        public T Post<T>(string nameSpace, string resource, T data) where T : BaseWordPressObject, new()
        {
            return Upload(nameSpace, resource, data, Method.Post);
        }

        public T Put<T>(string nameSpace, string resource, T data) where T : BaseWordPressObject, new()
        {
            return Upload(nameSpace, resource, data, Method.Put);
        }

        /// <summary>
        /// Shared by Post and Put. The server's record is returned in place of data, and data
        /// itself is not updated.
        /// </summary>
        private T Upload<T>(string nameSpace, string resource, T data, Method method) where T : BaseWordPressObject, new()
        {
            // Read before sending because the returned object is a new instance built from the
            // response.
            string externalId = data.external_id;
            WordPressRequest request = new WordPressRequest();
            request.Method = method;
            request.Namespace = nameSpace;
            request.Resource = resource;
            request.AddJsonBody(data);

            RestResponse<T> response = Execute<T>(request);
            // Both null checks throw, so callers always get a non-null record or an exception.
            if (response != null)
            {
                if (response.Data != null)
                {
                    // save the external ID so that it doesn't get lost
                    T returnData = response.Data;
                    returnData.external_id = externalId;
                    return returnData;
                }
                else
                {
                    throw new Exception("Failed to parse the response from WordPress." + " " + response.ErrorMessage);
                }
            }
            else
            {
                throw new Exception("Failed to parse the response from WordPress.");
            }
        }

        public T Get<T>(string nameSpace, string resource) where T : new()
        {
            return Get<T>(nameSpace, resource, null);
        }

        public T Get<T>(string nameSpace, string resource, List<Parameter> parameters) where T : new()
        {
            return Get<T>(nameSpace, resource, parameters, out _, out _);
        }

        /// <summary>
        /// Reads the WordPress paging headers X-WP-Total and X-WP-TotalPages, matching their names
        /// without regard to case; each stays 0 when its header is absent.
        /// </summary>
        public T Get<T>(string nameSpace, string resource, List<Parameter> parameters, out int total, out int pages) where T : new()
        {
            WordPressRequest request = new WordPressRequest();
            request.Method = Method.Get;
            request.Namespace = nameSpace;
            request.Resource = resource;

            if (parameters != null && parameters.Count > 0)
            {
                // Extra parameters are added only when the list is non-empty; a null list sends
                // just the namespace and resource.
                request.Parameters.AddParameters(parameters);
            }

            RestResponse<T> response = Execute<T>(request);
            if (response != null)
            {
                if (response.Data != null)
                {
                    // The out values are assigned only on this path, because every other path
                    // throws.
                    total = pages = 0;
                    Parameter totalParam = response.Headers.FirstOrDefault(p => string.Equals(p.Name, "X-WP-Total", StringComparison.OrdinalIgnoreCase));
                    Parameter totalPagesParam = response.Headers.FirstOrDefault(p => string.Equals(p.Name, "X-WP-TotalPages", StringComparison.OrdinalIgnoreCase));
                    if (totalParam != default(Parameter))
                    {
                        // int.Parse throws if the header holds non-numeric text.
                        total = int.Parse(totalParam.Value.ToString());
                    }
                    if (totalPagesParam != default(Parameter))
                    {
                        pages = int.Parse(totalPagesParam.Value.ToString());
                    }
                    return response.Data;
                }
                else
                {
                    throw new Exception("Failed to parse the response from WordPress." + " " + response.ErrorMessage);
                }
            }
            else
            {
                throw new Exception("Failed to parse the response from WordPress.");
            }
        }

        /// <summary>
        /// Sends a HEAD request to the site, then searches its Link header for the REST API root.
        /// HasWordpressApi stays false and Namespaces stays empty when no entry matches.
        /// </summary>
        public static DiscoveryResult Discover(string url)
        {
            DiscoveryResult discoveryResult = new DiscoveryResult();

            // first try to see if it has the wordpress API
            System.Net.WebRequest request = System.Net.WebRequest.Create(url);
            request.Method = "HEAD";
            // GetResponse throws a WebException for error statuses, so a failing site ends
            // discovery with that exception.
            var response = request.GetResponse();
            string linkHeader = ((System.Net.HttpWebResponse)response).Headers["Link"];
            if (!string.IsNullOrEmpty(linkHeader))
            {
                // A Link header is a comma-separated list of "<target>; rel=..." entries.
                string[] links = linkHeader.Split(new char[] { ',' });

                foreach (string link in links)
                {
                    string[] parts = link.Split(new char[] { ';' }).Select(p => p.Trim()).ToArray();
                    // Only entries that split into exactly two parts on ';' and carry the
                    // WordPress API rel value match. The first part must be at least three
                    // characters long so that stripping its first and last characters, the angle
                    // brackets, leaves text: "<abc>" gives "abc".
                    if (parts.Length == 2 && parts[0].Length > 2 && parts[1].Contains("rel=\"https://api.w.org/\""))
                    {
                        discoveryResult.HasWordpressApi = true;
                        discoveryResult.ApiUrl = parts[0].Substring(1, parts[0].Length - 2);
                        break;
                    }
                }
            }

            if (discoveryResult.HasWordpressApi)
            {
                // get the available namespaces on the wordpress site
                var client = new WordPressApiClient(discoveryResult.ApiUrl, new WordPressJsonSerializer());
                var apiRequest = new RestRequest();
                apiRequest.Method = Method.Get;
                var apiResponse = client.Execute(apiRequest);
                JObject apiResult = JObject.Parse(apiResponse.Content);
                // Each entry of the root response's namespaces array is added as a string, in
                // order.
                foreach (JToken item in apiResult["namespaces"])
                {
                    discoveryResult.Namespaces.Add((string)item);
                }
            }

            return discoveryResult;
        }

        private void IgnoreDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs errorArgs)
        {
            // Attached through JsonSerializerSettings in Execute. Marking each error handled lets
            // deserialization carry on past members that fail to parse.
            errorArgs.ErrorContext.Handled = true;
        }
    }
}
