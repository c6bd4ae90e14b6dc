/*
 * Sends every Shopify REST request for the connector through one RestSharp client whose base URL
 * ends in the API version. Execute waits when the last reported call count is near the bucket size
 * and blocks on the request. It reads the call-limit header and repeats the request while Shopify
 * answers 429. It then stores the Link header for paging and turns status 0 or 400 and above into
 * exceptions. The per-area API objects created in the constructor all share this instance. They
 * therefore share its throttle counters and LastLinkHeader. The Get, Post and Put helpers build
 * requests, run Execute and return the deserialized data or throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Extensions;
using Quaberia.Ecommerce.Shopify.Model;
using ShopifyAPIAdapterLibrary;

namespace Quaberia.Ecommerce.Shopify.Api
{
    public class ShopifyRestApiClient : RestClient, IQuaberiaRestClient
    {
        /// <summary>
        /// Serves as the request authenticator and is attached to the ConnectionException raised on
        /// a 401 response.
        /// </summary>
        private readonly BaseShopifyConnection _connection;
        /// <summary>
        /// Calls used in the bucket as last reported by Shopify; WaitForThrottlingLimit compares it
        /// with _bucketSize before each send.
        /// </summary>
        private int _callsMade;
        private int _bucketSize;
        /// <summary>
        /// Local time when the last response arrived; WaitForThrottlingLimit measures elapsed time
        /// from here.
        /// </summary>
        private DateTime _lastCallMade;

        /// <summary>
        /// Length of the pause window: when the bucket is near full, a request is held until this
        /// many milliseconds have passed since the last response.
        /// </summary>
        private const int RestoreRateMilliseconds = 500;

        public bool SaveAPIDataToFile { get; set; }

        public CustomerApi Customers { get; private set; }
        public FileApi Files { get; private set; }
        public InventoryApi Inventory { get; private set; }
        public MetaFieldApi MetaFields { get; private set; }
        public OrderApi Orders { get; private set; }
        public ProductApi Products { get; private set; }
        public ShippingAndFulfillmentApi ShippingAndFulfillments { get; private set; }
        public ShopifyPaymentApi ShopifyPayments { get; private set; }
        public StorePropertiesApi StoreProperties { get; private set; }

        /// <summary>
        /// Replaced on every Execute, so paging callers must read it before making another request
        /// through this client.
        /// </summary>
        public LinkHeader LastLinkHeader { get; private set; }

        /// <summary>
        /// Every resource path is relative to the connection base URL plus "/" plus
        /// Consts.Api.Version, so changing that constant moves all requests to another API version.
        /// </summary>
        public ShopifyRestApiClient(BaseShopifyConnection connection) : base(connection.BaseUrl + "/" + Consts.Api.Version)
        {
            this._connection = connection;
            _bucketSize = _callsMade = 40; // default bucket size for basic stores, will be overwritten on first request
            // Because _callsMade starts equal to _bucketSize and this is set to now, the first
            // request made soon after construction sleeps for up to 500 ms.
            _lastCallMade = DateTime.Now;

            this.Authenticator = connection;
            this.SetupRestClientFromQuaberiaSettings();
            this.UseSerializer(() => new NewtonsoftJsonSerializer());

            // Each API object receives this instance, so all of them draw on the same throttle
            // state.
            this.Customers = new CustomerApi(this);
            this.Files = new FileApi(this);
            this.Inventory = new InventoryApi(this);
            this.MetaFields = new MetaFieldApi(this);
            this.Orders = new OrderApi(this);
            this.Products = new ProductApi(this);
            this.ShippingAndFulfillments = new ShippingAndFulfillmentApi(this);
            this.ShopifyPayments = new ShopifyPaymentApi(this);
            this.StoreProperties = new StorePropertiesApi(this);
        }

        public RestResponse Execute(RestRequest request)
        {
            // The wait uses the counters from the previous response, so it has to run before the
            // request is sent.
            WaitForThrottlingLimit();

            request.SaveToFile(this, "Shopify");
            // Blocks the calling thread until the response arrives, so every helper in this class
            // is synchronous.
            var response = base.ExecuteAsync(request).Result;
            response.SaveToFile(this, "Shopify");

            _lastCallMade = DateTime.Now;
            // Refreshes the call counters so that the next wait, including the one in the retry
            // loop, sees Shopify's latest count.
            ParseCallLimits(response);

            // The loop has no retry cap: it keeps resending until Shopify answers with a status
            // other than 429, and it logs a warning on each pass.
            while (response.StatusCode == (HttpStatusCode)429)
            {
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Warning("A request to the Shopify API was throttled.");

                // This sleeps only when the counters say the bucket is at or near full and less
                // than 500 ms have passed; otherwise the retry goes out at once.
                WaitForThrottlingLimit();

                request.SaveToFile(this, "Shopify");
                response = base.ExecuteAsync(request).Result;
                response.SaveToFile(this, "Shopify");

                _lastCallMade = DateTime.Now;
                ParseCallLimits(response);
            }

            // The header name is matched case-insensitively; with no Link header, null is passed
            // to FromHeader.
            var linkheader = response.Headers?.FirstOrDefault(h => "link".Equals(h.Name, StringComparison.OrdinalIgnoreCase));
            LastLinkHeader = LinkHeader.FromHeader(linkheader?.Value.ToString());

            // RestSharp reports status 0 when no HTTP response was received, so transport failures
            // are treated as errors along with 4xx and 5xx.
            if ((int)response.StatusCode >= 400 || response.StatusCode == 0)
            {
                // When there is no body to explain the failure, the underlying transport exception
                // is rethrown as it is.
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                var error = new ErrorResponse();
                try
                {
                    // Accepts either an "errors" or an "error" member. An object value yields one
                    // entry per message in the form "field - message", so
                    // {"errors":{"title":["can't be blank"]}} becomes "title - can't be blank". A
                    // string or array value is taken as the list of messages.
                    var jobject = JObject.Parse(response.Content);
                    var errors = jobject["errors"] ?? jobject["error"];
                    if (errors != null)
                    {
                        if (errors is JObject err)
                        {
                            error.Errors = new List<string>();
                            foreach (var field in err.Properties())
                            {
                                if (field.Value != null)
                                    error.Errors.AddRange(field.Value.GetSingleOrArray<string>().Select(e => field.Name + " - " + e));
                            }
                        }
                        else
                        {
                            error.Errors = errors.GetSingleOrArray<string>();

                        }
                    }
                }
                catch { }

                if (error?.Errors != null && error.Errors.Count > 0)
                {
                    // Only a 401 on a client with a connection becomes a ConnectionException;
                    // every other error status becomes a plain Exception.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        throw new ConnectionException(error.ToString(), _connection);
                    }

                    throw new Exception(error.ToString());
                }

                // Produces text such as "The Shopify API responded with status code 404
                // (NotFound): " followed by the raw body.
                var message = string.Format("The {0} API responded with status code {1} ({2}): {3}", Consts.ConnectorName,
                    (int)response.StatusCode, response.StatusCode, response.Content);

                if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                {
                    throw new ConnectionException(message, _connection);
                }

                throw new Exception(message);
            }

            return response;
        }

        /// <summary>
        /// Runs the full throttling and error pipeline first, then deserializes the body into T
        /// with the serializer configured in the constructor.
        /// </summary>
        public RestResponse<T> Execute<T>(RestRequest request)
        {
            return this.Deserialize<T>(Execute(request));
        }

        private void WaitForThrottlingLimit()
        {
            // Elapsed time is clamped to 0 through 500 ms: 120 ms since the last call stays 120,
            // and 900 ms becomes 500, which never triggers a wait.
            var millisecondsSinceLastCall = (int)Math.Max(0, Math.Min((DateTime.Now - _lastCallMade).TotalMilliseconds, RestoreRateMilliseconds));
            // With a bucket of 40, the wait starts at 39 calls used. If 120 ms have passed, it
            // sleeps 500 − 120 = 380 ms.
            if (_callsMade >= _bucketSize - 1 && millisecondsSinceLastCall < RestoreRateMilliseconds)
            {
                var millisecondsToWait = RestoreRateMilliseconds - millisecondsSinceLastCall;
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Debug(string.Format("Waiting {0} milliseconds before sending the request to prevent throttling", millisecondsToWait), LogLevelEnum.Task);
                // Wait to throttle requests, so we will not get throttled by shopify anymore
                System.Threading.Thread.Sleep(millisecondsToWait);
            }
        }

        /// <summary>
        /// Reads the "used/max" header, so "32/40" sets _callsMade to 32 and _bucketSize to 40.
        /// Each part is parsed on its own, so an unreadable part keeps its old value. The header
        /// name is matched case-sensitively, unlike the Link lookup.
        /// </summary>
        private void ParseCallLimits(RestResponse response)
        {
            // 1/40 format
            var throttleHeader = response.Headers?.FirstOrDefault(h => h.Name == "X-Shopify-Shop-Api-Call-Limit")?.Value.ToString();
            if (!string.IsNullOrEmpty(throttleHeader) && throttleHeader.Contains("/"))
            {
                var split = throttleHeader.Split('/');
                if (split.Length >= 2)
                {
                    if (int.TryParse(split[0], out int calls))
                    {
                        _callsMade = calls;
                    }
                    if (int.TryParse(split[1], out int max))
                    {
                        _bucketSize = max;
                    }
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// Adds each supplied parameter to a GET request, runs it through Execute&lt;T&gt;, and
        /// returns the deserialized data or throws through GetDataFromResponse.
        /// </summary>
        public T Get<T>(string resource, IEnumerable<Parameter> parameters = null) where T : new()
        {
            var request = new RestRequest
            {
                Method = Method.Get,
                Resource = resource
            };

            if (parameters != null && parameters.Count() > 0)
            {
                foreach (var parameter in parameters)
                {
                    request.Parameters.AddParameter(parameter);
                }
            }

            var response = Execute<T>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// The data object is serialized as the JSON request body; no other parameters are added.
        /// </summary>
        public TResponse Post<TRequest, TResponse>(string resource, TRequest data)
            where TRequest : class
            where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Post,
                Resource = resource
            };
            request.AddJsonBody(data);

            var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// Sends a POST with only the supplied parameters and no JSON body; a null or empty
        /// sequence sends a bare POST.
        /// </summary>
        public TResponse Post<TResponse>(string resource, IEnumerable<Parameter> parameters = null)
            where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Post,
                Resource = resource
            };

            if (parameters != null && parameters.Count() > 0)
            {
                foreach (var parameter in parameters)
                {
                    request.Parameters.AddParameter(parameter);
                }
            }

            var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// Same as the JSON-body Post, but with the PUT method.
        /// </summary>
        public TResponse Put<TRequest, TResponse>(string resource, TRequest data)
            where TRequest : class
            where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Put,
                Resource = resource
            };
            request.AddJsonBody(data);

            var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// Same as the parameter-only Post, but with the PUT method.
        /// </summary>
        public TResponse Put<TResponse>(string resource, IEnumerable<Parameter> parameters = null)
            where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Put,
                Resource = resource
            };

            if (parameters != null && parameters.Count() > 0)
            {
                foreach (var parameter in parameters)
                {
                    request.Parameters.AddParameter(parameter);
                }
            }

            var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// A body that cannot be deserialized into T, or an empty one, leaves Data null and raises
        /// an exception carrying RestSharp's ErrorMessage; only successful statuses reach this
        /// point, because Execute already threw on errors.
        /// </summary>
        private T GetDataFromResponse<T>(RestResponse<T> response) where T : new()
        {
            if (response != null)
            {
                // If the data fails to download
                if (response.Data == null)
                {
                    throw new Exception("Failed to parse the response from the Shopify API" + ": " + response.ErrorMessage);
                }
                else
                {
                    return response.Data;
                }
            }
            else
            {
                throw new Exception("Failed to parse the response from the Shopify API");
            }
        }

        #endregion
    }
}
