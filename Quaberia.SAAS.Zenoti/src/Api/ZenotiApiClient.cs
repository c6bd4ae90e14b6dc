/*
 * Combines a RestSharp client for the Zenoti v1 API with the endpoint wrappers that call back into
 * it. The constructor sets up authentication, the JSON serializer, default headers and the
 * endpoints, and it seeds the rate-limit state. Every request passes through Execute, which blocks
 * while the local count of remaining calls is spent, sends the request, updates the count and
 * reset time from response headers, retries on 429 and turns error statuses into exceptions. Get
 * and both Posts return the deserialized data or throw; Delete discards the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Zenoti.Model;
using Quaberia.SAAS.Zenoti.Objects;

namespace Quaberia.SAAS.Zenoti.Api
{
    public class ZenotiApiClient: RestClient, IQuaberiaRestClient
    {
        /// <summary>
        /// Used only on the error path: when it is set, a 401 becomes a ConnectionException tied to
        /// this connection instead of a plain Exception.
        /// </summary>
        private readonly ZenotiConnection _connection;

        #region Properties

        public CentersApi Centers { get; private set; }

        public ReportsApi Reports { get; private set; }

        public StockApi Stock { get; private set; }

        /// <summary>
        /// Not read directly here; the client itself is passed to each SaveToFile call, which can
        /// consult it.
        /// </summary>
        public bool SaveAPIDataToFile { get; set; }

        #endregion

        #region Constructors

        public ZenotiApiClient(ZenotiConnection connection) : base("https://api.zenoti.com/v1")
        {
            _connection = connection;
            // Runs before the assignments below, so anything this setup puts in the authenticator
            // or serializer is replaced by them.
            this.SetupRestClientFromQuaberiaSettings();

            // Update the request headers
            Authenticator = new ZenotiAuthenticator(connection);
            // Replaces the default JSON handling with the Json.NET-based serializer defined at the
            // end of this file.
            UseSerializer(() => new NewtonsoftJsonSerializer());
            Assembly assembly = Assembly.GetExecutingAssembly();
            DefaultParameters.AddParameter(new HeaderParameter("application_name", "Quaberia Workflow"));
            // The version header carries the running assembly's version, taken at construction.
            DefaultParameters.AddParameter(new HeaderParameter("application_version", assembly.GetName().Version.ToString()));

            // Set up the endpoints
            Centers = new CentersApi(this);
            // Each wrapper gets this same client, so they share its authenticator, headers and
            // rate-limit state.
            Reports = new ReportsApi(this);
            Stock = new StockApi(this);

            // Initialize the rate limit info
            _requestsRemaining = 1;
            // Starting with one call allowed means the first request goes out without waiting. If
            // that reply has no rate-limit headers, the count drops to zero, and the next call
            // sleeps until this reset, 60 seconds after construction.
            _requestsReset = DateTime.Now.AddSeconds(DefaultThrottlingWaitSeconds);
        }

        #endregion

        #region Request methods

        /// <summary>
        /// Blocking send path for every request. The order is wait, send, read the rate-limit
        /// headers, retry while throttled, then check for errors. The JSON format is forced before
        /// anything else so that bodies are never serialized as XML.
        /// </summary>
        public RestResponse Execute(RestRequest request)
        {
            // Ensure Xml is not used as the serializer
            request.RequestFormat = DataFormat.Json;

            // Checked before each send, so a spent count delays this request rather than provoking
            // a 429.
            WaitIfRequired();
            request.SaveToFile(this, "Zenoti");
            // The reply is awaited with .Result, so the calling thread blocks for the whole round
            // trip.
            RestResponse response = ExecuteAsync(request).Result;
            // The timestamp is taken after the reply, so a RateLimit-Reset of N seconds is counted
            // from when the reply arrived.
            DateTime callTimestamp = DateTime.Now;
            ParseRateLimitInfo(response, callTimestamp);
            response.SaveToFile(this, "Zenoti");

            // A 429 response indicates that we were in fact rate limited, retry after the specified time   
            while (response.StatusCode == (System.Net.HttpStatusCode)429)
            {
                // Forces the count to zero even if the 429 carried a higher RateLimit-Remaining,
                // so the next WaitIfRequired sleeps as long as the reset time still lies ahead.
                _requestsRemaining = 0;
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Warning("An API request to Zenoti was throttled, retrying.");

                // Wait to prevent throttling
                WaitIfRequired();
                request.SaveToFile(this, "Zenoti");

                // Repeat the request and check for the headers again
                response = ExecuteAsync(request).Result;
                callTimestamp = DateTime.Now;
                ParseRateLimitInfo(response, callTimestamp);
                response.SaveToFile(this, "Zenoti");
            }

            // A status of 0 means no HTTP status was received, as after a transport failure, so it
            // is handled together with 4xx and 5xx.
            if (response.StatusCode >= System.Net.HttpStatusCode.BadRequest || response.StatusCode == 0)
            {
                // With no body to inspect, the transport exception itself is rethrown.
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                    throw response.ErrorException;

                // If the body does not parse as an Error, the exception is swallowed and the
                // raw-status message below is used instead.
                Error error = null;
                try
                {
                    // JsonConvert is not affected by the code paths and externally configured formatters
                    // need for strict handling, use it directly
                    error = JsonConvert.DeserializeObject<Error>(response.Content);
                }
                catch (Exception) { }

                // A parsed Error with a message takes precedence over the raw body. A 401 with a
                // known connection still becomes a ConnectionException.
                if (!string.IsNullOrEmpty(error?.Message))
                {
                    if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && _connection != null)
                        throw new ConnectionException(error.ToString(), _connection);

                    throw new Exception(error.ToString());
                }

                // For example, a 404 produces "status code 404 (NotFound): " followed by the raw
                // body.
                string errorMessage = $"The Zenoti API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}";

                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && _connection != null)
                    throw new ConnectionException(errorMessage, _connection);

                throw new Exception(errorMessage);
            }

            return response;
        }

        /// <summary>
        /// Any error status has already thrown inside Execute. Only successful replies reach
        /// deserialization, which uses the serializer registered in the constructor.
        /// </summary>
        public RestResponse<T> Execute<T>(RestRequest request)
        {
            return this.Deserialize<T>(Execute(request));
        }

        /// <summary>
        /// Sleeps only when the count is at or below zero and the reset is still ahead. With zero
        /// remaining and the reset 12.5 seconds away, it sleeps that full span.
        /// </summary>
        private void WaitIfRequired()
        {
            if (_requestsRemaining <= 0 && DateTime.Now < _requestsReset)
            {
                var span = _requestsReset - DateTime.Now;
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Debug($"Waiting {span.Seconds} seconds to prevent throttling");
                Thread.Sleep(span);
            }
        }

        #endregion

        #region Rate limit methods

        /// <summary>
        /// Fallback window length in seconds, used when the server sends no RateLimit-Reset.
        /// </summary>
        private const int DefaultThrottlingWaitSeconds = 60;

        /// <summary>
        /// Local estimate of calls left in the current window. It is written by ParseRateLimitInfo
        /// and the 429 loop and read by WaitIfRequired.
        /// </summary>
        private int _requestsRemaining;
        /// <summary>
        /// End of the current window. It is only acted on once _requestsRemaining is zero or less.
        /// </summary>
        private DateTime _requestsReset;

        /// <summary>
        /// Header names are compared with ==, so the case must match exactly. For example,
        /// RateLimit-Remaining: 0 with RateLimit-Reset: 30 sets the count to 0 and the reset to
        /// callTimestamp plus 30 seconds, so the next call sleeps until then.
        /// </summary>
        private void ParseRateLimitInfo(RestResponse response, DateTime callTimestamp)
        {
            // Update the requests remaining, if we received the information from the server use those values
            // Otherwise assume 1 call was made
            var remainingHeader = response?.Headers?.FirstOrDefault(h => h.Name == "RateLimit-Remaining")?.Value?.ToString();
            // If the header is missing or not an integer, the count is decremented by one but
            // never below zero.
            if (!String.IsNullOrEmpty(remainingHeader) && Int32.TryParse(remainingHeader, out int requestsRemaining))
                _requestsRemaining = requestsRemaining;
            else if (_requestsRemaining > 0)
                _requestsRemaining--;

            var resetHeader = response?.Headers?.FirstOrDefault(h => h.Name == "RateLimit-Reset")?.Value?.ToString();
            // The reset header is read as seconds from the call and may be fractional. Without it,
            // the window is renewed only when the count is spent and the old reset has passed,
            // moving it DefaultThrottlingWaitSeconds ahead of now.
            if (!String.IsNullOrEmpty(resetHeader) && Double.TryParse(resetHeader, out double secondsUntilReset))
            {
                _requestsReset = callTimestamp.AddSeconds(secondsUntilReset);
            }
            else
            {
                // Check if the reset time has passed
                if (_requestsRemaining <= 0 && _requestsReset < DateTime.Now)
                    _requestsReset = DateTime.Now.AddSeconds(DefaultThrottlingWaitSeconds);
            }
        }

        #endregion

        #region Http methods

        /// <summary>
        /// Parameters are added only when the sequence has items, so null and empty both send a
        /// bare request. A null Data after deserializing is turned into an exception by
        /// GetDataFromResponse.
        /// </summary>
        public T Get<T>(string resource, IEnumerable<Parameter> parameters = null) where T : new()
		{
			var request = new RestRequest { Method = Method.Get, Resource = resource };

			if (parameters != null && parameters.Count() > 0)
				request.Parameters.AddParameters(parameters);

			var response = Execute<T>(request);
            return GetDataFromResponse(response);
        }

        public TResponse Post<TRequest, TResponse>(string resource, TRequest data) where TRequest : class where TResponse : new()
		{
			var request = new RestRequest { Method = Method.Post, Resource = resource };
			// The body is written by the registered serializer, so null members are omitted and
			// enums are sent as names.
			request.AddJsonBody(data);

			var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// For posts whose inputs go as parameters rather than a JSON body; where each parameter
        /// lands depends on its RestSharp type.
        /// </summary>
        public TResponse Post<TResponse>(string resource, IEnumerable<Parameter> parameters = null) where TResponse : new()
		{
			var request = new RestRequest { Method = Method.Post, Resource = resource };

			if (parameters != null && parameters.Count() > 0)
				request.Parameters.AddParameters(parameters);

			var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// A null Data throws, for example for an empty body or a JSON null, with RestSharp's
        /// ErrorMessage appended when a response object exists.
        /// </summary>
        private T GetDataFromResponse<T>(RestResponse<T> response) where T : new()
        {
            if (response != null && response.Data != null)
            {
                return response.Data;
            }
            else if (response != null)
            {
                throw new Exception("Failed to parse the response from the Zenoti API." + " " + response.ErrorMessage);
            }
            else
            {
                throw new Exception("Failed to parse the response from the Zenoti API.");
            }
        }

		/// <summary>
		/// Returns nothing; error statuses still throw from Execute, and any response body is
		/// ignored.
		/// </summary>
		public void Delete(string resource, IEnumerable<Parameter> parameters = null)
		{
			var request = new RestRequest { Method = Method.Delete, Resource = resource };

			if (parameters != null && parameters.Count() > 0)
				request.Parameters.AddParameters(parameters);

            Execute(request);
		}
        #endregion
    }

    /// <summary>
    /// Plugs Json.NET into RestSharp as both serializer and deserializer. Each call builds a fresh
    /// JsonSerializer, so no settings are shared between calls.
    /// </summary>
    public class NewtonsoftJsonSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        public ISerializer Serializer => this;

        public IDeserializer Deserializer => this;

        /// <summary>
        /// Exact, case-sensitive comparison against the AcceptedContentTypes list.
        /// </summary>
        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public SupportsContentType SupportsContentType => IsSupportedContentType;

        public DataFormat DataFormat { get; }

        public string ContentType { get; set; }

        /// <summary>
        /// These are the content types for which RestSharp may hand a response to this
        /// deserializer.
        /// </summary>
        public string[] AcceptedContentTypes { get; } = new[]
        {
            "application/json",
            "text/json",
            "text/x-json",
            "text/javascript",
            "*+json"
        };

        public NewtonsoftJsonSerializer()
        {
            ContentType = "application/json";
        }

        public string Serialize(object obj)
        {
            var jsonSerializer = InitialiseSerializer();
            using (var stringWriter = new System.IO.StringWriter())
            using (var jsonTextWriter = new Newtonsoft.Json.JsonTextWriter(stringWriter))
            {
                jsonSerializer.Serialize(jsonTextWriter, obj);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Only the parameter's Value is serialized; its name and type play no part.
        /// </summary>
        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        /// <summary>
        /// Reads response.Content as JSON into T, using the same settings as serialization.
        /// </summary>
        public T Deserialize<T>(RestResponse response)
        {
            var serializer = InitialiseSerializer();
            using (var stringReader = new System.IO.StringReader(response.Content))
            using (var jsonReader = new Newtonsoft.Json.JsonTextReader(stringReader))
            {
                return serializer.Deserialize<T>(jsonReader);
            }
        }

        /// <summary>
        /// On writing, null members are left out. The enum converter writes enums as their names
        /// and reads either names or numbers.
        /// </summary>
        private Newtonsoft.Json.JsonSerializer InitialiseSerializer()
        {
            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };

            serializer.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
            return serializer;
        }
    }
}
