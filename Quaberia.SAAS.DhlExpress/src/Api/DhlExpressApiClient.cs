/*
 * Wraps a RestSharp client for the DHL Express API that authenticates with basic credentials and
 * serializes through NewtonsoftJsonSerializer, and exposes ShipmentApi and TrackingApi groups that
 * call back into it. Every call goes through Execute, which blocks on the async send, stamps a
 * fresh message reference and date header, and retries after a fixed wait while the API answers
 * 429. Status 0 or 400 and above is turned into an exception. Get, Post and Patch build the
 * request, deserialize through Execute<T>, then GetDataFromResponse returns the typed data or
 * throws.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DhlExpress.Model;
using Quaberia.SAAS.DhlExpress.Objects;

namespace Quaberia.SAAS.DhlExpress.Api
{
    public class DhlExpressApiClient : RestClient
    {
        /// <summary>
        /// Kept so a 401 can be raised as a ConnectionException that carries these connection
        /// details.
        /// </summary>
        private readonly DhlExpressConnection _connection;
        public ShipmentApi Shipment { get; private set; }
        public TrackingApi Tracking { get; private set; }

        /// <summary>
        /// The connection's ApiUrl becomes the base URL, so every resource path such as "shipments"
        /// or "tracking" is relative to it.
        /// </summary>
        public DhlExpressApiClient(DhlExpressConnection connection) : base(connection.ApiUrl)
        {
            _connection = connection;
            Authenticator = new HttpBasicAuthenticator(connection.Username, connection.Password);
            this.SetupRestClientFromQuaberiaSettings();
            // Registered after the shared settings are applied, so request bodies and response
            // parsing use this serializer.
            UseSerializer(() => new NewtonsoftJsonSerializer());
            // Both groups get this instance, so their calls share the same authentication, headers
            // and error handling.
            Shipment = new ShipmentApi(this);
            Tracking = new TrackingApi(this);
        }

        public RestResponse Execute(RestRequest request)
        {
            // Each attempt needs its own reference; it also appears in log and error text so a
            // failed call can be matched to the request.
            var messageReference = Guid.NewGuid();
            // The "r" pattern gives an RFC 1123 timestamp, and using UTC keeps it consistent with
            // its GMT suffix.
            var messageReferenceDate = DateTime.UtcNow.ToString("r");

            request.AddHeader(Consts.Api.MessageReferenceHeader, messageReference);
            request.AddHeader(Consts.Api.MessageReferenceDateHeader, messageReferenceDate);
            var response = ExecuteAsync(request).Result;
            
            // Retries for as long as responses stay at 429, each time after a 10000 ms sleep.
            while (response.StatusCode == (HttpStatusCode)429)
            {
                if (RunTime.CanLog)
                {
                    // Integer division turns 10000 ms into the "10 seconds" shown in the log.
                    var message = $"A request to the {Consts.SystemName} API was throttled, waiting {Consts.Api.ThrottlingWaitTimeMilliseconds / 1000} seconds before retrying. {Consts.Api.MessageReferenceHeader}: {messageReference}";
                    RunTime.ActiveWorkflow.Log.Debug(message);
                }

                Thread.Sleep(Consts.Api.ThrottlingWaitTimeMilliseconds);
                
                messageReference = Guid.NewGuid();
                messageReferenceDate = DateTime.UtcNow.ToString("r");
                // The old header values are removed before new ones are added, so a retried
                // request does not carry two copies of either header.
                request.Parameters.RemoveParameter(Consts.Api.MessageReferenceHeader);
                request.Parameters.RemoveParameter(Consts.Api.MessageReferenceDateHeader);
                request.AddHeader(Consts.Api.MessageReferenceHeader, messageReference);
                request.AddHeader(Consts.Api.MessageReferenceDateHeader, messageReferenceDate);
                response = ExecuteAsync(request).Result;
            }

            // RestSharp reports 0 when no HTTP response arrived, so transport failures are treated
            // as errors too.
            if ((int)response.StatusCode >= 400 || response.StatusCode == 0)
            {
                // With no body to explain the failure, the underlying transport exception is
                // rethrown as is.
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                ErrorResponse errorResponse = null;
                try
                {
                    // If parsing throws, for example on null content, the exception is swallowed
                    // and the generic message below is used.
                    errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
                }
                catch (Exception)
                {
                }

                if (errorResponse != null)
                {
                    // A parsed 401 becomes a ConnectionException so callers can tell bad
                    // credentials apart; other parsed errors become DhlExpressApiException.
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        throw new ConnectionException(errorResponse.ToString(), _connection);
                    }
                    else
                    {
                        throw new DhlExpressApiException(errorResponse);
                    }
                }

                // For a 503 this reads "status code 503 (ServiceUnavailable)", followed by the
                // reference and the raw body.
                var apiErrorResponse = $"The {Consts.SystemName} API responded with status code {(int)response.StatusCode} ({response.StatusCode}) to the request with {Consts.Api.MessageReferenceHeader}: {messageReference}: {response.Content}";
                if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                {
                    throw new ConnectionException(apiErrorResponse, _connection);
                }
                else
                {
                    throw new Exception(apiErrorResponse);
                }
            }

            return response;
        }

        public RestResponse<T> Execute<T>(RestRequest request)
        {
            var response = Execute(request);

            // Runs only after Execute has returned without throwing, so only successful responses
            // are deserialized.
            return this.Deserialize<T>(response);
        }

        public T Get<T>(string resource, IEnumerable<Parameter> parameters = null) where T : new()
        {
            var request = new RestRequest
            {
                Method = Method.Get,
                Resource = resource
            };

            // A null or empty list adds nothing, so the request keeps only its resource path.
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

        public TResponse Post<TRequest, TResponse>(string resource, TRequest data, IEnumerable<Parameter> parameters = null)
            where TRequest : class
            where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Post,
                Resource = resource
            };

            // The body is written as JSON by the client's configured serializer, so null
            // properties are left out and enums are written as strings.
            request.AddJsonBody(data);
            if (parameters != null && parameters.Count() > 0)
            {
                request.Parameters.AddParameters(parameters);
            }

            var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        public TResponse Patch<TRequest, TResponse>(string resource, TRequest data, IEnumerable<Parameter> parameters = null)
            where TRequest : class
            where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Patch,
                Resource = resource
            };

            request.AddJsonBody(data);
            if (parameters != null && parameters.Count() > 0)
            {
                request.Parameters.AddParameters(parameters);
            }

            var response = Execute<TResponse>(request);
            return GetDataFromResponse(response);
        }

        /// <summary>
        /// Null Data means the body was empty or did not map to T; the serializer's ErrorMessage is
        /// appended to help diagnose it.
        /// </summary>
        private T GetDataFromResponse<T>(RestResponse<T> response) where T : new()
        {
            if (response != null)
            {
                if (response.Data != null)
                {
                    return response.Data;
                }
                else
                {
                    throw new Exception(Consts.Error.FailedToParseResponse + " " + response.ErrorMessage);
                }
            }
            else
            {
                throw new Exception(Consts.Error.FailedToParseResponse);
            }
        }
    }
}
