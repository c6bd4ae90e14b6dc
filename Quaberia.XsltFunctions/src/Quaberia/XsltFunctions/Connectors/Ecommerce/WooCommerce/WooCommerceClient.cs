using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerceV3;
using Quaberia.SAAS.WordPress.Client;
using Newtonsoft.Json.Serialization;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.XsltFunctions.Connectors.Ecommerce.WooCommerce
{
    /// <summary>
    /// Client for a WordPress REST API that works whether the site uses pretty permalinks or the
    /// rest_route query parameter, and that turns error replies into exceptions.
    /// </summary>
    public class WooCommerceClient : RestClient
    {
        #region Constructors

        private const string FailedToParseResponse = "Failed to parse the response from WordPress.";
        private const string RestRouteParameter = "rest_route";

        private readonly WooCommerceV3Connection _connection;
        private readonly IRestSerializer _serializer;
        private readonly string _endpoint = null;

        public Uri BaseUrl
        {
            get
            {
                return GetBaseUrl(_endpoint);
            }
        }

        /// <summary>
        /// The base URL is computed from the endpoint before the constructor body runs, so
        /// GetBaseUrl must not depend on instance state.
        /// </summary>
        public WooCommerceClient(WooCommerceV3Connection connection) : base(GetBaseUrl(connection.ApiEndpoint))
        {
            // Set the connection, authenticator and standard serializer.
            _connection = connection;
            this.Authenticator = new WooCommerceAuthenticator(_connection);
            this._serializer = new WordPressJsonSerializer();

            // Because we cannot access the serializer delegate, we need to create it here with a different call
            UseSerializer(() => { return this._serializer; });
            _endpoint = _connection.ApiEndpoint;
        }




        #endregion
        #region Public methods

        /// <summary>
        /// Performs a get request with an enforced deserialize, and with our standard error handling.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        public RestResponse<T> Execute<T>(RestRequest request) where T : new()
        {
            // Runs the shared Execute first, so any non-OK status throws before deserialization is
            // attempted.
            return this.Deserialize<T>(Execute(request));
        }


        public RestResponse Execute(RestRequest request)
        {
            // Set the default dataformat
            request.RequestFormat = DataFormat.Json;

            // Check if pretty permalinks are enabled.
            var uri = new Uri(_endpoint);
            // The resource is rewritten below and restored after the call, so the same request
            // object can be executed again.
            var oldResource = request.Resource;
            if (!PrettyPermalinksEnabled(uri))
            {
                // Get the resource
                var resource = request.Resource ?? String.Empty;

                // Check if this is a WordPressRequest and contains a namespace
                if (request is WordPressRequest && !String.IsNullOrEmpty(((WordPressRequest)request).Namespace))
                {
                    var restNamespace = ((WordPressRequest)request).Namespace;
                    // Avoids a doubled or missing slash: namespace "wc/v3" with resource "orders"
                    // becomes "wc/v3/orders".
                    if (restNamespace.EndsWith("/") || resource.StartsWith("/"))
                    {
                        resource = restNamespace + resource;
                    }
                    else
                    {
                        resource = restNamespace + "/" + resource;
                    }
                }
                // Make sure we start with a slash
                if (!resource.StartsWith("/"))
                {
                    // rest_route values are absolute routes, e.g. "/wc/v3/orders".
                    resource = "/" + resource;
                }

                // Add the resource to the query string parameters to the request.
                request.AddQueryParameter(RestRouteParameter, resource);

                // Set the end of the original apiendpoint as the new resource
                request.Resource = uri.Segments.Last();
            }
            else
            {
                // If this is a WordPressRequest, check of an namespace has been set
                if (request is WordPressRequest && !String.IsNullOrEmpty(((WordPressRequest)request).Namespace))
                {
                    // Prepend it
                    request.Resource = ((WordPressRequest)request).Namespace + "/" + request.Resource;
                }
            }

            // REST Sharp has issues with SSL/TLS. We can alleviate this by configuring the ServicePointManager before executing
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CertificateValidationCallback);
            // This sets process-wide static state, so it affects every other HTTP call in the
            // process, not just this client.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13);

            // Blocks on the async call; only 200 and 201 count as success below.
            var response = this.ExecuteAsync(request).Result;
            // Restore the original resource
            request.Resource = oldResource;

            // Check if the call was sucessful
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
            {
                // With no body to read, the transport exception is the only detail available.
                if (String.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }
                // Try to deserialize the WordPress error object.
                Quaberia.SAAS.WordPress.Client.Objects.Error error = null;
                try
                {
                    // Deserialization errors are handled so a partially matching or non-JSON body
                    // yields null or an empty error instead of throwing.
                    error = Newtonsoft.Json.JsonConvert.DeserializeObject<Quaberia.SAAS.WordPress.Client.Objects.Error>(response.Content, new Newtonsoft.Json.JsonSerializerSettings
                    {
                        Error = IgnoreDeserializationError
                    });
                }
                catch (Exception)
                {
                    // ignored.
                }
                if (error != null && !String.IsNullOrEmpty(error.message))
                {
                    // A 401 becomes a ConnectionException carrying the connection, so callers can
                    // tell credential problems apart from other failures.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        // Throw an exception we can catch.
                        throw new ConnectionException(error.ToString(), _connection);
                    }
                    throw new WordPressException(error);
                }
                // Return a normal exception.
                var message = String.Format("WordPress responded with status code {0} ({1})", (int)response.StatusCode, response.StatusCode);

                if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                {
                    // Throw an exception we can catch.
                    throw new ConnectionException(message, _connection);
                }
                // Reached when the body has no WordPress error message; the text holds both the
                // numeric and named status, e.g. "404 (NotFound)".
                throw new Exception(message);
            }

            return response;
        }

        #region Generic Gets

        public T Get<T>(string nameSpace, string resource) where T : new()
        {
            return Get<T>(nameSpace, resource, null);
        }

        public T Get<T>(string nameSpace, string resource, List<Parameter> parameters) where T : new()
        {
            int total, pages;
            return Get<T>(nameSpace, resource, parameters, out total, out pages);
        }

        /// <summary>
        /// total and pages are the X-WP-Total and X-WP-TotalPages header values, or 0 when a header
        /// is absent.
        /// </summary>
        public T Get<T>(string nameSpace, string resource, List<Parameter> parameters, out int total, out int pages) where T : new()
        {
            // Create the request
            var request = new WordPressRequest
            {
                Method = Method.Get,
                Namespace = nameSpace,
                Resource = resource
            };

            // Add any parameters to the request
            if (parameters != null && parameters.Count > 0)
            {
                request.Parameters.AddParameters(parameters);
            }

            // Execute the request
            var response = Execute<T>(request);

            // Check the response
            if (response != null)
            {
                // Check if the response contains the requested data
                if (response.Data != null)
                {
                    // Check if there are any headers indicating the total found entities
                    total = pages = 0;
                    // Header names are compared case-insensitively because HTTP header names are
                    // case-insensitive.
                    var totalHeader = response.Headers.FirstOrDefault(p => String.Equals(p.Name, "X-WP-Total", StringComparison.OrdinalIgnoreCase));
                    var totalPagesHeader = response.Headers.FirstOrDefault(p => String.Equals(p.Name, "X-WP-TotalPages", StringComparison.OrdinalIgnoreCase));
                    if (totalHeader != null)
                    {
                        // int.Parse throws if the header is not a plain integer.
                        total = int.Parse(totalHeader.Value.ToString());
                    }
                    if (totalPagesHeader != null)
                    {
                        pages = int.Parse(totalPagesHeader.Value.ToString());
                    }

                    // Success
                    return response.Data;
                }
                else
                {
                    // Data is null when the body could not be deserialized into T.
                    throw new Exception(FailedToParseResponse + " " + response.ErrorMessage);
                }
            }
            else
            {
                throw new Exception(FailedToParseResponse);
            }
        }

        #endregion


        #endregion

        #region Helper methods

        /// <summary>
        /// Check whether the WordPress instance has pretty permalinks enabled.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        public static bool PrettyPermalinksEnabled(Uri endpoint)
        {
            // A rest_route query parameter in the configured endpoint means the site routes
            // through the query string instead of pretty permalinks.
            return !endpoint.Query.Contains("rest_route=");
        }

        /// <summary>
        /// Get the base url. Strip the route from the endpoint if pretty permalinks are not used.
        /// </summary>
        /// <param name="apiEndpoint"></param>
        /// <returns></returns>
        private static Uri GetBaseUrl(string apiEndpoint)
        {
            // Throws UriFormatException if the endpoint is not an absolute URI.
            var uri = new Uri(apiEndpoint);

            if (!PrettyPermalinksEnabled(uri))
            {
                // Keeps scheme, host and every path segment except the last one. The query is
                // dropped, and Execute sets the last segment back as the request resource.
                var logicalTreshold = uri.GetLeftPart(UriPartial.Authority);
                for (var i = 0; i < uri.Segments.Length - 1; i++)
                {
                    logicalTreshold += uri.Segments[i];
                }
                return new Uri(logicalTreshold);
            }
            return uri;
        }

        #region Certificate callback

        /// <summary>
        /// Ignores json.net serializer errors by setting the Handled property
        /// to true on the error event args.
        /// Use on the Json.net serializer settings so generic objects are
        /// successfully serialized.
        /// </summary>
        /// <param name="sender">The sender of the error.</param>
        /// <param name="errorArgs">Event args</param>
        private void IgnoreDeserializationError(object sender, ErrorEventArgs errorArgs)
        {
            // Marking each error handled lets Json.NET skip members that do not match the Error
            // type.
            errorArgs.ErrorContext.Handled = true;
        }

        /// <summary>
        /// Certificate validation callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        private bool CertificateValidationCallback(
        object sender,
        X509Certificate certificate,
        X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
        {
            // If the security policy is set to none
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion
        #endregion

    }


}
