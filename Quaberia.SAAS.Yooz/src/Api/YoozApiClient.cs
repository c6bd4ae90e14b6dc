/*
 * Central REST client for the Yooz API, through which every API group sends its requests. The
 * constructor sets the base address, the authenticator that stamps each request, the Newtonsoft
 * serializer and the API group objects that hold a reference back to this client. Execute runs a
 * request synchronously and retries while the server answers 429. It turns any error status into
 * an exception. The typed helpers Get and Post build requests, route them through Execute and
 * unwrap the deserialised data.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.Model;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.Api
{
    public class YoozApiClient : RestClient, IQuaberiaRestClient
    {
        public bool SaveAPIDataToFile { get; set; }

        internal ExportsApi Exports { get; private set; }
        internal FeedbacksApi Feedbacks { get; private set; }
        internal ImportsApi Imports { get; private set; }
        internal OrganisationalUnitsApi OrganisationalUnits { get; private set; }

        private readonly YoozConnection _connection;

        public YoozApiClient(YoozConnection connection) : base(new Uri(new Uri(connection.BaseUrl), Consts.Api.ApiEndpoint))
        {
            _connection = connection;

            // Every request from this client gets the bearer token and application id headers
            // through this authenticator.
            Authenticator = new YoozRequestAuthenticator(connection);

            // instantiate our API object(s)
            Exports = new ExportsApi(this);
            // Each group receives this client, so all of them share one base address,
            // authenticator and serializer.
            Feedbacks = new FeedbacksApi(this);
            Imports = new ImportsApi(this);
            OrganisationalUnits = new OrganisationalUnitsApi(this);

            // Replaces RestSharp's default serializer, so bodies and responses use the Newtonsoft
            // settings.
            UseSerializer(() => new NewtonsoftJsonSerializer());

            this.SetupRestClientFromQuaberiaSettings();
        }

        public new RestResponse Execute(RestRequest request)
        {
            request.RequestFormat = DataFormat.Json;

            // Hands the request to the SaveToFile extension along with this client and the system
            // name, before it is sent.
            request.SaveToFile(this, Consts.SystemName);

            // execute the request
            RestResponse response;
            try
            {
                // Blocks on the async call, then unwraps the AggregateException that .Result
                // produces.
                response = ExecuteAsync(request).Result;
            }
            catch (AggregateException ae)
            {
                throw ae.InnerException;
            }

            // Only the first response is handed to SaveToFile; responses from throttle retries are
            // not passed to it.
            response.SaveToFile(this, Consts.SystemName);

            // if we have been throttled, wait and re-try
            while (response.StatusCode == (HttpStatusCode)429)
            {
                // Logs only while a workflow can accept log entries.
                if (RunTime.CanLog)
                {
                    string message = $"A request to the {Consts.SystemName} API was throttled, waiting 30 seconds before retrying.";
                    RunTime.ActiveWorkflow.Log.Debug(message, LogLevelEnum.Task);
                }
                // Waits a fixed 30 seconds between attempts. There is no retry limit, so the loop
                // runs until a status other than 429 arrives or an exception is thrown.
                Thread.Sleep(30000);

                try
                {
                    response = ExecuteAsync(request).Result;
                }
                catch (AggregateException ae)
                {
                    throw ae.InnerException;
                }
            }

            // if the response is an error, deserialise it and throw an exception
            if (((int)response.StatusCode) >= 400 || response.StatusCode == 0)
            {
                // A status of 0 means no HTTP response was received. If there is no body but a
                // request exception exists, that exception is rethrown as it is.
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    // no error response from API, so just throw the exception from the request
                    throw response.ErrorException;
                }

                // extract the API error details, if possible
                ErrorResponse apiError = null;
                try
                {
                    // Bodies that are not JSON, or that have the wrong shape, are ignored here and
                    // fall through to the generic message below.
                    apiError = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
                }
                catch (Exception) { /* no-op */ }

                // The error counts as parsed when either Code or Message has text. A 401
                // Unauthorized reply with a connection present becomes a ConnectionException, so
                // the user is pointed at their credentials.
                if (!string.IsNullOrEmpty(apiError?.Code) || !string.IsNullOrEmpty(apiError?.Message))
                {
                    // we extracted a proper error
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        // if unauthorized, throw a Connection Exception to warn the user to check their credentials
                        throw new ConnectionException(apiError.ToString(), _connection);
                    }
                    else
                    {
                        throw new Exception(apiError.ToString());
                    }
                }
                else
                {
                    // we parsed an empty message from the response, perhaps due to an invalid JSON response
                    string message = $"The {Consts.SystemName} API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}";
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        // if unauthorized, throw a Connection Exception to warn the user to check their credentials
                        throw new ConnectionException(message, _connection);
                    }
                    else
                    {
                        throw new Exception(message);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Error statuses have already thrown inside Execute, so only successful replies are
        /// deserialised, using the client's configured serializer.
        /// </summary>
        public new RestResponse<T> Execute<T>(RestRequest request)
        {
            var response = Execute(request);
            return this.Deserialize<T>(response);
        }

        // Readers
        public T Get<T>(string resource, IEnumerable<Parameter> parameters = null) where T : new()
        {
            var request = new RestRequest
            {
                Method = Method.Get,
                Resource = resource
            };
            // Extra parameters are added only when the sequence is non-null and non-empty.
            if(parameters != null && parameters.Count() > 0)
            {
                request.Parameters.AddParameters(parameters);
            }

            RestResponse<T> response = Execute<T>(request);
            // Throws if the body was empty or did not deserialise, because Data is null in both
            // cases.
            return GetDataFromResponse(response);
        }

        // Writers
        public TResponse Post<TRequest, TResponse>(string resource, TRequest data) where TRequest : class where TResponse : new()
        {
            var request = new RestRequest
            {
                Method = Method.Post,
                Resource = resource
            };
            // The body is serialised as JSON by the serializer configured in the constructor.
            request.AddJsonBody(data);

            RestResponse<TResponse> response = Execute<TResponse>(request);

            return GetDataFromResponse(response);
        }

        /// <summary>
        /// Fire-and-forget variant: the response body is discarded, and only the error checks in
        /// Execute apply.
        /// </summary>
        public void Post<TRequest>(string resource, TRequest data, IEnumerable<Parameter> parameters = null) where TRequest : class
        {
            var request = new RestRequest()
            {
                Method = Method.Post,
                Resource = resource
            };
            request.AddJsonBody(data);
            if(parameters != null && parameters.Count() > 0)
            {
                request.Parameters.AddParameters(parameters);
            }
            Execute(request);
        }

        /// <summary>
        /// Returns Data when it is present. Otherwise it throws the parse-failure message with
        /// RestSharp's error message appended when a response exists, or the bare message when the
        /// response is null.
        /// </summary>
        internal T GetDataFromResponse<T>(RestResponse<T> response) where T : new()
        {
            if (response != null)
            {
                if (response.Data != null)
                {
                    return response.Data;
                }
                throw new Exception($"{Consts.Error.FailedToParseResponse} {response.ErrorMessage}");
            }
            throw new Exception(Consts.Error.FailedToParseResponse);
        }
    }
}
