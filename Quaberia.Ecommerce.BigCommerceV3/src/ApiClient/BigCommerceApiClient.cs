/*
 * Sends REST requests to one BigCommerce store and turns each reply into a typed object or an
 * exception. Get, Post and Put build a RestRequest and pass it to Execute. Execute waits out any
 * throttle window, logs the request and response to file, and maps error statuses to exceptions.
 * It also reads the rate-limit headers to set the next throttle window. The throttle deadline and
 * retry count are fields shared by all calls on the instance, so a wait set by one call delays the
 * next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using JetBrains.Annotations;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.ApiClient
{
    public class BigCommerceApiClient : IQuaberiaRestClient
    {
        public Uri BaseUrl { get; private set; }
        public bool SaveAPIDataToFile { get; set; }

        private readonly BigCommerceV3Connection _connection;
        private readonly RestClient _client;
        private readonly NewtonsoftJsonSerializer _serializer;
        /// <summary>
        /// Moment before which the next request must not be sent; it is set from rate-limit headers
        /// and cleared once waited out.
        /// </summary>
        private DateTime? _throttledUntil;
        /// <summary>
        /// Number of consecutive 429 replies retried in the current chain; Execute throws once it
        /// exceeds MaxRetries.
        /// </summary>
        private int _retries;

        private const int HttpTooManyRequests = 429;
        private const int MaxRetries = 1;

        public BigCommerceApiClient(BigCommerceV3Connection connection)
        {
            _connection = connection;
            _serializer = new NewtonsoftJsonSerializer();

            _throttledUntil = null;
            _retries = 0;

            // Every resource path given to Get, Post and Put is relative to this store-specific
            // base URL, which LinkedResourceHelper also strips from absolute links.
            BaseUrl = new Uri($"https://api.bigcommerce.com/stores/{_connection.StoreHash}");
            _client = new RestClient(BaseUrl);
            _client.Authenticator = new BigCommerceAuthenticator(_connection.AccessToken, _connection.ClientId);

            // Sends body serialization and response parsing through the shared serializer, so
            // Execute can read LastDeserializationError after a failed parse.
            _client.UseSerializer(() => _serializer);

            _client.SetupRestClientFromQuaberiaSettings();
        }

        /// <summary>
        /// Retry trace: a 429 with a reset header of 2000 sets the throttle 2 seconds ahead and
        /// raises _retries to 1. The recursive call sleeps about 2 seconds and sends again. A
        /// second 429 raises _retries to 2, and the next call throws because 2 exceeds MaxRetries
        /// of 1, so a request is sent at most twice.
        /// </summary>
        public RestResponse<T> Execute<T>(RestRequest request) where T : new()
        {
            if (_retries > MaxRetries)
            {
                throw new Exception("The request was throttled by the BigCommerce API, and the maximum number of retires has been reached.");
            }

            // Blocks the calling thread for the rest of the window instead of sending a request
            // while throttled.
            if (_throttledUntil.HasValue && _throttledUntil.Value > DateTime.Now)
            {
                Thread.Sleep(_throttledUntil.Value - DateTime.Now);
                _throttledUntil = null;
            }

            request.SaveToFile(this, "BigCommerce V3");
            // Blocking on the async call keeps Execute synchronous for its callers.
            var response = _client.ExecuteAsync<T>(request).Result;
            response.SaveToFile(this, "BigCommerce V3");

            if (response.ErrorException != null)
            {
                if (string.IsNullOrEmpty(response.ContentType) && !string.IsNullOrEmpty(response.Content))
                {
                    // This was a bad host or something similar. The response content is an error
                    // message, and the "ErrorException" is a null refrence exception
                    throw new Exception(response.Content);
                }
                // RestSharp also sets ErrorException for an answer with an error status; those are
                // read below, so only a request that got no answer (status 0) is thrown here.
                if (response.StatusCode == 0)
                {
                    throw response.ErrorException;
                }
            }

            // A 429 is retried only when the reset header parses as an integer; otherwise it falls
            // through to the checks below.
            if (response.StatusCode == (HttpStatusCode)HttpTooManyRequests)
            {
                var resetTime = GetHeaderValue(response, "X-Rate-Limit-Time-Reset-Ms");
                int resetTimeInt;
                if (int.TryParse(resetTime, out resetTimeInt))
                {
                    _throttledUntil = DateTime.Now.AddMilliseconds(resetTimeInt);
                    _retries++;
                    // The finally sets the counter back to zero when the retry chain ends, whether
                    // it returned or threw, so the next separate request starts fresh.
                    try
                    {
                        return Execute<T>(request);
                    }
                    finally
                    {
                        _retries = 0;
                    }
                }
            }
            else if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.NoContent)
            {
                string messageToShow = null;
                ErrorResponseV3 errorResponseV3 = null;
                var jsonSerializer = new JsonSerializer();
                try
                {
                    // Try to deserialize the error response as V3 type
                    using (var textReader = new StringReader(response.Content))
                    {
                        errorResponseV3 = (ErrorResponseV3)jsonSerializer.Deserialize(textReader, typeof(ErrorResponseV3));
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        // Couldn't deserialize an error response as V3 type. Try V2 type
                        using (var textReader = new StringReader(response.Content))
                        {
                            var errorResponseV2 = ((List<ErrorResponseV2>) jsonSerializer.Deserialize(textReader, typeof(List<ErrorResponseV2>))).First();
                            errorResponseV3 = new ErrorResponseV3
                            {
                                status = errorResponseV2.status,
                                title = errorResponseV2.message
                            };
                        }
                    }
                    catch (Exception)
                    {
                        // Not an error code this client knows how to parse - oh well...
                    }
                }

                if (errorResponseV3 != null)
                {
                    messageToShow = errorResponseV3.title;
                }
                else
                {
                    // Used when neither shape parses, e.g. "The BigCommerce API returned the
                    // status code 404: Not Found."
                    messageToShow = $"The BigCommerce API returned the status code {(int)response.StatusCode}: {response.StatusDescription}.";
                }

                // A 401 becomes a ConnectionException carrying the connection, so callers can tell
                // bad credentials from other failures; other parsed errors become a
                // BigCommerceException and the rest a plain Exception.
                if (response.StatusCode == HttpStatusCode.Unauthorized &&
                    _connection != null)
                {
                    throw new ConnectionException(messageToShow, _connection);
                }
                if (errorResponseV3 != null)
                {
                    throw new BigCommerceException(errorResponseV3);
                }
                throw new Exception(messageToShow);
            }

            // A success other than 204 must yield a parsed body. The serializer returns default
            // instead of throwing, so its last error message is added here.
            if (response.Data == null && response.StatusCode != HttpStatusCode.NoContent)
            {
                var message = "Failed to parse the response from the BigCommerce API";
                if (!string.IsNullOrEmpty(_serializer.LastDeserializationError))
                {
                    message += ": " + _serializer.LastDeserializationError;
                }
                throw new Exception(message);
            }

            // Reset after a full success, and also when a retry chain ends, so the retry limit
            // counts consecutive throttled replies.
            _retries = 0;

            // When the reply reports no requests left, the reset time is stored so the next
            // Execute sleeps first; e.g. Requests-Left 0 and Reset-Ms 1500 delay the next call by
            // about 1.5 seconds.
            var requestsRemaining = GetHeaderValue(response, "X-Rate-Limit-Requests-Left");
            var timeUntilReset = GetHeaderValue(response, "X-Rate-Limit-Time-Reset-Ms");
            int requestsRemainingInt;
            if (int.TryParse(requestsRemaining, out requestsRemainingInt) &&
                requestsRemainingInt == 0)
            {
                int timeUntilResetInt;
                if (int.TryParse(timeUntilReset, out timeUntilResetInt))
                {
                    _throttledUntil = DateTime.Now.AddMilliseconds(timeUntilResetInt);
                }
            }

            return response;
        }

        /// <summary>
        /// Returns the value of the first header whose name matches exactly, case included, or null
        /// if none does; null makes the int.TryParse calls fail.
        /// </summary>
        private string GetHeaderValue<T>(RestResponse<T> response, string headerName)
        {
            return response.Headers
                           .Where(h => h.Name == headerName)
                           .Select(h => h.Value.ToString())
                           .FirstOrDefault();
        }

        [CanBeNull]
        public T Get<T>(string resource, [CanBeNull] List<Parameter> parameters = null) where T : new()
        {
            var request = new RestRequest(resource, Method.Get);
            if (parameters != null)
            {
                request.Parameters.AddParameters(parameters);
            }
            var response = Execute<T>(request);
            return GetResponseData(response);
        }

        [CanBeNull]
        public TResponse Post<TRecord, TResponse>(string resource, TRecord data) where TRecord : class where TResponse : new()
        {
            return Upload<TRecord, TResponse>(resource, data, Method.Post);
        }

        public TResponse Put<TRecord, TResponse>(string resource, TRecord data) where TRecord : class where TResponse : new()
        {
            return Upload<TRecord, TResponse>(resource, data, Method.Put);
        }

        [CanBeNull]
        private TResponse Upload<TRecord, TResponse>(string resource, TRecord data, Method method) where TRecord : class where TResponse : new()
        {
            var request = new RestRequest(resource, method);
            request.AddJsonBody(data);
            var response = Execute<TResponse>(request);
            return GetResponseData(response);
        }

        /// <summary>
        /// A 204 reply has no body, so a new TResponse is returned instead of null; this is why
        /// every response type needs a parameterless constructor.
        /// </summary>
        private static TResponse GetResponseData<TResponse>(RestResponse<TResponse> response) where TResponse : new()
        {
            if (response.StatusCode != HttpStatusCode.NoContent)
            {
                return response.Data;
            }
            return new TResponse();
        }
    }
}
