using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Linq;
using System.Net;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Quaberia.Common;
using System.Net.Http;

namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    /// <summary>
    /// REST client for the shop API that prefixes every resource with "V1/", and with the store
    /// code when one is set, and saves each request and response to file.
    /// </summary>
    public class MagentoV2ApiClient : RestClient, IQuaberiaRestClient
    {
        protected MagentoV2Connection _connection;
        /// <summary>
        /// Guards against regenerating the token again while a retry after a regeneration is
        /// running, so a second 401 during the retry goes straight to the error.
        /// </summary>
        private bool _tokenRegenerationInProgress;
        public bool SaveAPIDataToFile { get; set; }
        public bool TestConnection { get; set; }
        public string StoreCode { get; set; }
        
        /// <summary>
        /// The Authenticator is only set when the connection already holds a token; without one,
        /// requests go out with no Authorization header.
        /// </summary>
        public MagentoV2ApiClient(MagentoV2Connection connection) : base(new RestClientOptions(){BaseUrl = connection.ApiBaseUrl})
        {
            TestConnection = false;
            _connection = connection;
            this.SetupRestClientFromQuaberiaSettings();
            if (!string.IsNullOrEmpty(_connection.Token))
            {
                Authenticator = new MagentoV2Authenticator(_connection.Token);
            }
            UseSerializer(() => new MagentoJsonSerializer());
            this.AddDefaultHeader("Connection", _connection.KeepAlive ? "keep-alive" : "close");
        }

        private static HttpClient CreateHttpClient(bool keepAlive)
        {
            var httpClient = new HttpClient(); 
            httpClient.DefaultRequestHeaders.Add("Connection", keepAlive ? "keep-alive" : "close");
            return httpClient;
        }
        
        /// <summary>
        /// Blocks on ExecuteAsync, so callers wait synchronously.
        /// </summary>
        public new RestResponse Execute(RestRequest request)
        {
            RestResponse restResponse = null;
            // Removes any Authorization parameter left from an earlier attempt so the
            // Authenticator adds a fresh header carrying the current token, which matters when the
            // request is re-sent after a token renewal.
            request.Parameters.RemoveParameter(request.Parameters.FirstOrDefault(p => p.Name == "Authorization"));
            // Resource is rewritten below and put back afterwards, so the same request can be
            // re-sent without the prefix being doubled.
            string initialResource = request.Resource;
            if (!string.IsNullOrEmpty(StoreCode))
            {
                string initialStoreCode = StoreCode;
                if (request.Method == Method.Get &&
                    StoreCode.ToLower().Equals("all") &&
                    !request.Resource.ToLower().Contains("products/"))
                {
                    // Magento doesn't support `all` store code for GET requests, apart from products endpoints
                    StoreCode = "default";
                } 
                // For example, store code "en" and resource "/orders" give "en/V1/orders".
                request.Resource = StoreCode + "/V1/" + request.Resource.TrimStart('/');
                request.SaveToFile(this, "Magento");
                restResponse = this.ExecuteAsync(request).Result;
                // Restores the configured store code after the temporary swap from "all" to
                // "default".
                StoreCode = initialStoreCode;
            }
            else
            {
                request.Resource = "V1/" + request.Resource.TrimStart('/');
                request.SaveToFile(this, "Magento");
                restResponse = this.ExecuteAsync(request).Result;
            }

            restResponse.SaveToFile(this, "Magento");
            // Must be restored before parsing, because a 401 retry calls Execute again with this
            // request.
            request.Resource = initialResource;
            return ParseMagentoHttpResponse(request, restResponse);
        }

        /// <summary>
        /// The response is already checked for errors before it is deserialized into T.
        /// </summary>
        public new RestResponse<T> Execute<T>(RestRequest request)
        {
            return this.Deserialize<T>(Execute(request));
        }

        /// <summary>
        /// Parse the response from Magento, returning the response if it is OK
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private RestResponse ParseMagentoHttpResponse(RestRequest originalRequest, RestResponse response)
        {
            RestResponse restResponse = response;
            if (restResponse.StatusCode == HttpStatusCode.Unauthorized || restResponse.StatusCode == HttpStatusCode.Forbidden)
            {
                // Tries a renewal only on 401, never on 403, never while testing the connection,
                // and only when a username is stored.
                if (restResponse.StatusCode == HttpStatusCode.Unauthorized && TestConnection == false &&
                    string.IsNullOrEmpty(_connection.Username) == false && !_tokenRegenerationInProgress)
                {
                    _tokenRegenerationInProgress = true;
                    
                    if (RunTime.CanLog) 
                        RunTime.ActiveWorkflow.Log.Info(
                            $"Generating a new token for the '{_connection.Title}' connection");
                    
                    try
                    {

                        _connection.RefreshToken(_connection.Username, _connection.Password);
                        // If the renewed token fails the connection test, control falls through to
                        // the ConnectionException thrown below.
                        if (_connection.TestConnection(out _))
                        {
                            Authenticator = new MagentoV2Authenticator(_connection.Token);
                            // Saves the connection so the renewed token is kept for later runs.
                            new ConnectionService().SaveConnection(_connection);

                            // Execute already parses its own response, so this parses the same
                            // response a second time; the flag is still set at this point, so a
                            // second 401 throws instead of looping.
                            return ParseMagentoHttpResponse(originalRequest, Execute(originalRequest));
                        }
                    }
                    finally
                    {
                        _tokenRegenerationInProgress = false;
                    }
                }

                throw new ConnectionException(ParseErrorResponse(restResponse), _connection);
            }

            // A 404 on GET is returned to the caller, which can treat it as "not found" rather
            // than a failure.
            if (restResponse.StatusCode != HttpStatusCode.OK && restResponse.StatusCode != HttpStatusCode.Created &&
                !(originalRequest.Method == Method.Get && restResponse.StatusCode == HttpStatusCode.NotFound))
            {
                // With no body to read, such as a transport failure, the underlying exception is
                // rethrown as it is.
                if (string.IsNullOrEmpty(restResponse.Content) && restResponse.ErrorException != null)
                    throw restResponse.ErrorException;

                throw new Exception(ParseErrorResponse(restResponse));
            }

            return restResponse;
        }

        #region ErrorParsing

        /// <summary>
        /// Parse a JSON error response from Magento, returning the error message(s)
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public string ParseErrorResponse(RestResponse response)
        {
            string errorMessage;
            try
            {
                JObject result = JObject.Parse(response.Content);
                if (result["message"] != null)
                {
                    errorMessage = (string) result["message"];
                    if (result["parameters"] != null)
                    {
                        if (result["parameters"] is JArray array) // an array of the parameter values
                        {
                            for (int c = 0; c < array.Count; c++)
                            {
                                // Positional placeholders start at 1, so array element 0 replaces
                                // "%1"; for example "Item %1 missing" with ["ABC"] gives "Item ABC
                                // missing".
                                errorMessage = errorMessage.Replace("%" + (c + 1), array[c].ToString());
                            }
                        }
                        else if (result["parameters"] is JObject parameters) // an object with parameter names as keys
                        {
                            foreach (JProperty property in parameters.Properties())
                            {
                                // Named placeholders use the key as written, so key "sku" replaces
                                // "%sku".
                                errorMessage = errorMessage.Replace("%" + property.Name, property.Value.ToString());
                            }
                        }
                    }
                }
                else
                {
                    errorMessage = result.ToString();
                }
            }
            catch (Exception)
            {
                errorMessage = $"Magento responded with status code {(int) response.StatusCode} ({response.Content}).";
            }

            return errorMessage;
        }

        #endregion
    }
}
