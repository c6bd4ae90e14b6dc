/*
 * Sends requests to the Plentymarkets REST API synchronously and turns failures into exceptions.
 * The constructor binds a RestSharp client to the connection URL, the bearer authenticator and the
 * JSON serializer. Execute first waits out any throttling window and logs the request and response
 * through SaveToFile. It then checks the result and, only on success, reads the rate-limit headers
 * that set the next window. Error bodies are parsed into ErrorResponse where possible, so the
 * thrown message carries the API's own description.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.PlentyMarkets.Objects;

namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    public class PlentyMarketsRestClient : IQuaberiaRestClient
    {
        private readonly PlentyMarketsConnection _connection;
        private readonly RestClient _client;
        /// <summary>
        /// Holds the time before which no request is sent, and stays null until a response reports
        /// an exhausted call limit. It is never reset: once that time has passed, it no longer
        /// causes a wait.
        /// </summary>
        private DateTime? _throttlingWaitUntil;

        public bool SaveAPIDataToFile { get; set; }

        public PlentyMarketsRestClient(PlentyMarketsConnection connection)
        {
            _connection = connection;
            // Removing trailing slashes keeps the appended base path from producing a double
            // slash. This also changes Url on the shared connection object.
            _connection.Url = _connection.Url.TrimEnd('/');

            _client = new RestClient(_connection.Url + Consts.ApiBaseUrl);
            _client.SetupRestClientFromQuaberiaSettings();
            _client.Authenticator = new PlentyMarketsAuthenticator(_connection);
            _client.UseSerializer(() => NewtonsoftJsonSerializer.Default);

            // Current API throttling limit
            _throttlingWaitUntil = null;
        }

        public RestResponse<T> Execute<T>(RestRequest request) where T : new()
        {
            request.RequestFormat = DataFormat.Json;

            // Check throttling limit
            if (_throttlingWaitUntil.HasValue && DateTime.Now < _throttlingWaitUntil)
            {
                var wait = _throttlingWaitUntil.Value - DateTime.Now;
                // A wait of up to five minutes is slept through on the calling thread, and
                // anything longer fails at once. For example, a 90-second window blocks this call
                // for about 90 seconds.
                if (wait.TotalMinutes > 5)
                    throw new Exception($"The API throttling limit has been reached. Cannot continue until {_throttlingWaitUntil}.");

                System.Threading.Thread.Sleep((int)wait.TotalMilliseconds);
            }

            request.SaveToFile(this, Consts.ConnectorName);

            var response = _client.ExecuteAsync<T>(request).Result;

            response.SaveToFile(this, Consts.ConnectorName);

            // When the response holds an error that RestSharp recorded, the API's parsed error
            // body is used in place of the raw exception if it parses.
            if (response.ErrorException != null)
            {
                var error = TryParseError(response.Content);
                if (error != null)
                {
                    throw new Exception(error.ToString());
                }
                else
                {
                    throw response.ErrorException;
                }

            }
            else if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
            {
                string errorDescription = null;
                var error = TryParseError(response.Content);
                if (error != null)
                    errorDescription = error.ToString();
                else
                    errorDescription = $"The {Consts.ConnectorName} API returned the status code {(int)response.StatusCode}: {response.StatusDescription}.";

                // Only a 401 is raised as a ConnectionException, which carries the connection with
                // it.
                if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                {
                    throw new Quaberia.Core.Objects.ConnectionException(errorDescription, _connection);
                }
                else
                {
                    throw new Exception(errorDescription);
                }
            }

            // A 200 or 201 whose body did not deserialize to T still counts as a failure.
            if (response.Data == null)
                throw new Exception($"Failed to parse the response from the {Consts.ConnectorName} API");

            // Failed responses throw before this point, so they leave the previous throttling
            // window in place.
            ProcessThottlingInfo(response.Headers);

            return response;
        }

        /// <summary>
        /// Returns null when the body is null or cannot be read as ErrorResponse, since any parsing
        /// exception is swallowed. It also returns null when every property of the result is null
        /// or default, which the JObject check finds as no values left.
        /// </summary>
        private ErrorResponse TryParseError(string responseBody)
        {
            ErrorResponse errorResponse = null;
            try
            {
                var deserializer = new Newtonsoft.Json.JsonSerializer();
                using (var stringReader = new System.IO.StringReader(responseBody))
                {
                    errorResponse = (ErrorResponse)deserializer.Deserialize(stringReader, typeof(ErrorResponse));
                    if (errorResponse != null && !Newtonsoft.Json.Linq.JObject.FromObject(errorResponse, new Newtonsoft.Json.JsonSerializer { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore }).HasValues)
                        errorResponse = null;
                }
            }
            catch (Exception)
            {
            }
            return errorResponse;
        }

        /// <summary>
        /// The long-period limit is checked first and returns once it sets a window, so it takes
        /// precedence over the short-period limit. For example, 0 calls left with a decay of 30
        /// sets the window to now plus 30 seconds. If the decay header is missing, the window stays
        /// unchanged.
        /// </summary>
        private void ProcessThottlingInfo(IReadOnlyCollection<HeaderParameter> headers)
        {
            // Check API throttling limit
            var limit = GetHeaderValueInt(headers, "X-Plenty-Global-Long-Period-Calls-Left");
            if (limit.HasValue && limit == 0)
            {
                var secondsUntilRetry = GetHeaderValueInt(headers, "X-Plenty-Global-Long-Period-Decay");
                if (secondsUntilRetry.HasValue)
                {
                    _throttlingWaitUntil = DateTime.Now.AddSeconds(secondsUntilRetry.Value);
                    return;
                }
            }
            limit = GetHeaderValueInt(headers, "X-Plenty-Global-Short-Period-Calls-Left");
            if (limit.HasValue && limit == 0)
            {
                var secondsUntilRetry = GetHeaderValueInt(headers, "X-Plenty-Global-Short-Period-Decay");
                if (secondsUntilRetry.HasValue)
                {
                    _throttlingWaitUntil = DateTime.Now.AddSeconds(secondsUntilRetry.Value);
                }
            }
        }

        private int? GetHeaderValueInt(IReadOnlyCollection<HeaderParameter> headers, string headerName)
        {
            // Header names are compared with case-sensitive equality, and an absent header or a
            // non-integer value gives null.
            var header = headers.FirstOrDefault(p => p.Name == headerName);
            if (header != null && int.TryParse(header.Value.ToString(), out var value))
            {
                return value;
            }
            else
            {
                return null;
            }
        }
    }
}
