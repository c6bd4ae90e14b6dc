/*
 * Wraps a RestSharp client for the StoreFeeder REST service. It sends each request synchronously,
 * saves the request and every reply to file, retries throttled replies and turns error replies
 * into exceptions. The typed Execute overloads go through the untyped Execute and then deserialize
 * with the StoreFeeder JSON serializer registered in the constructors. Error replies that carry a
 * ModelState object are not thrown. Their messages are parsed into per-index lists handed back
 * through the out parameter, and the failed response itself is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using Quaberia.Ecommerce.StoreFeeder.Model;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using System.Text;
using Quaberia.Core.Objects;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Quaberia.Ecommerce.StoreFeeder.API
{
    public class StoreFeederClient : IQuaberiaRestClient
    {
        private readonly RestClient _client;
        private readonly StoreFeederConnection _connection;

        public bool SaveAPIDataToFile { get; set; }

        /// <summary>
        /// Builds a client with no authenticator and no connection, so requests carry no access
        /// token and _connection stays null.
        /// </summary>
        public StoreFeederClient()
        {
            _client = new RestClient(
                options: new RestClientOptions() { BaseUrl = new Uri("https://rest.storefeeder.com/") },
                configureDefaultHeaders: null);

            _client.SetupRestClientFromQuaberiaSettings();


            // Deserialize<T> in the typed Execute overloads relies on this registration to read
            // response bodies.
            _client.UseSerializer(() => new StoreFeederJsonSerializer());
        }

        /// <summary>
        /// The connection's access token reaches requests through the StoreFeederAuthenticator set
        /// on the client.
        /// </summary>
        public StoreFeederClient(StoreFeederConnection connection)
        {
            _connection = connection;

            _client = new RestClient(
                options: new RestClientOptions() { BaseUrl = new Uri("https://rest.storefeeder.com/") },
                configureDefaultHeaders: null)
            {
                Authenticator = new StoreFeederAuthenticator(_connection.AccessToken)
            };

            _client.SetupRestClientFromQuaberiaSettings();

            _client.UseSerializer(() => new StoreFeederJsonSerializer());
        }

        public RestResponse<T> Execute<T>(RestRequest request, out Dictionary<string, List<string>> modelStateErrorsByIndex)
        {
            return _client.Deserialize<T>(Execute(request, out modelStateErrorsByIndex));
        }

        public RestResponse<T> Execute<T>(RestRequest request)
        {
            // Any ModelState errors are discarded here, so the caller sees only the deserialized
            // response.
            return _client.Deserialize<T>(Execute(request, out Dictionary<string, List<string>> modelStateErrorsByIndex));
        }

        public RestResponse Execute(RestRequest request, out Dictionary<string, List<string>> modelStateErrorsByIndex)
        {
            // Stays null unless an error reply carries a ModelState object.
            modelStateErrorsByIndex = null;

            request.SaveToFile(this, nameof(StoreFeeder));

            // Blocks the calling thread until the reply arrives.
            var response = _client.ExecuteAsync(request).Result;

            response.SaveToFile(this, nameof(StoreFeeder));

            // Retries as long as the reply is 429, waiting 1 second each time. A 409 (Conflict)
            // falls through to the error handling below.
            // The same request object is sent again, and every reply is saved to file.
            while (response.StatusCode == (HttpStatusCode)429)
            {
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Debug($"The request to the {nameof(StoreFeeder)} API was throttled with the result code {(int)response.StatusCode} ({response.StatusCode}). The task will wait 1 second before executing the request again.");
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));

                response = _client.ExecuteAsync(request).Result;

                response.SaveToFile(this, nameof(StoreFeeder));
            }

            // RestSharp reports status 0 when no HTTP reply was received, so transport failures
            // take this error path too.
            if ((int)response.StatusCode >= 400 || response.StatusCode == 0)
            {
                // With no body to report, the exception RestSharp captured is rethrown as is.
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                // 401 and 403 are raised as ConnectionException carrying _connection rather than
                // as a plain Exception.
                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new ConnectionException($"The {nameof(StoreFeeder)} API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}", _connection);
                }

                if (!string.IsNullOrEmpty(response.Content))
                {
                    // A body that is not valid JSON makes Parse throw a JsonException before any
                    // of the checks below run.
                    var jsonDocument = JsonDocument.Parse(response.Content);
                    if (jsonDocument.RootElement.TryGetProperty("ModelState", out JsonElement modelState))
                    {
                        // Nothing is thrown on this path: the response is returned with the parsed
                        // errors in the out parameter.
                        modelStateErrorsByIndex = ParseJsonElementModelStateErrors(modelState);
                    }
                    else
                    {
                        if (jsonDocument.RootElement.TryGetProperty("error", out JsonElement errorElement))
                        {
                            // GetString works only when error is a JSON string; any other kind
                            // throws InvalidOperationException.
                            throw new Exception($"The {nameof(StoreFeeder)} API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {errorElement.GetString()}");
                        }

                        throw new Exception($"The {nameof(StoreFeeder)} API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}");
                    }
                }
                else
                {
                    throw new Exception($"The {nameof(StoreFeeder)} API responded with status code {(int)response.StatusCode} ({response.StatusCode}).");
                }
            }

            return response;
        }

        private Dictionary<string, List<string>> ParseJsonElementModelStateErrors(JsonElement modelState)
        {
            var modelStateErrorsByIndex = new Dictionary<string, List<string>>();

            foreach (var errorGroup in modelState.EnumerateObject())
            {
                // Takes the index and property from keys like "items[3].Sku", giving "3" and
                // "Sku". The dot is unescaped, so any single character is accepted there, and keys
                // that don't match are skipped.
                var match = Regex.Match(errorGroup.Name, @"\[(\d+)\].(\w+)");
                if (match.Success)
                {
                    var index = match.Groups[1].Value;
                    var propertyWithError = match.Groups[2].Value;

                    // EnumerateArray requires each group's value to be a JSON array of strings.
                    var errors = errorGroup.Value.EnumerateArray().Select(e =>
                    {
                        var value = e.GetString();

                        if (!string.IsNullOrEmpty(propertyWithError))
                        {
                            // For property Sku, "Invalid value." becomes "Sku has an invalid
                            // value.", and other text such as "Required" becomes "Sku: Required".
                            switch (value)
                            {
                                case "An error has occurred.":
                                    return $"An error occurred while attempting to set the {propertyWithError}.";
                                case "Invalid value.":
                                    return $"{propertyWithError} has an invalid value.";
                                default:
                                    return $"{propertyWithError}: {value}";
                            }
                        }

                        return value;
                    }).ToList();

                    // Keys hold only the index, so "[0].Sku" and "[0].Price" share the key "0",
                    // and the later group's list replaces the earlier one.
                    modelStateErrorsByIndex[index] = errors;
                }
            }

            return modelStateErrorsByIndex;
        }
    }
}
