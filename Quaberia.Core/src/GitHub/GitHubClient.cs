/*
 * Calls the GitHub REST API with basic authentication from a connection's user name and key.
 * Execute records the request and response through SaveToFile, runs the request synchronously and
 * turns unexpected status codes into exceptions. The generic overload deserializes the body with
 * GitHubJsonSerializer. GetWithPagination repeats the generic call page by page and reports the
 * outcome as a tuple rather than throwing.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.GitHub
{
    public class GitHubClient : IQuaberiaRestClient
    {
        private const string SystemName = "GitHub";
        private const string BaseURL = "https://api.github.com";
        private readonly RestClient _client;
        private readonly GitHubConnection _connection;
        public bool SaveAPIDataToFile { get; set; }

        public GitHubClient(GitHubConnection connection)
        {
            _connection = connection;
            _client = new RestClient(BaseURL)
            {
                Authenticator = new HttpBasicAuthenticator(_connection.Username, _connection.APIKey)
            };

            _client.UseSerializer(() => new GitHubJsonSerializer());
            _client.SetupRestClientFromQuaberiaSettings();
        }

        public RestResponse<T> Execute<T>(GitHubRestRequest request)
        {
            var response = Execute(request);
            return _client.Deserialize<T>(response);
        }

        public RestResponse Execute(GitHubRestRequest request)
        {
            request.SaveToFile(this, SystemName);
            // Blocks on the async call; a new CancellationToken can never be cancelled, so the
            // call runs until it completes or fails.
            var response = _client.ExecuteAsync(request, new CancellationToken()).Result;
            response.SaveToFile(this, SystemName);

            // Only 200, 201, 302 and 404 return normally, so a 404 reaches callers as a response
            // and they must check its status.
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.Found && response.StatusCode != HttpStatusCode.NotFound)
            {
                if (!string.IsNullOrEmpty(response.Content))
                {
                    JObject content = JObject.Parse(response.Content);
                    // A JSON body without a message field raises nothing here, and the response is
                    // returned.
                    if (content["message"] != null) { throw new Exception((string)content["message"]); }
                }
                else if (response.ErrorException != null && !string.IsNullOrEmpty(response.ErrorException.Message))
                {
                    // With an empty body, the transport exception is rethrown if it has a message;
                    // otherwise a generic status exception is raised.
                    throw response.ErrorException;
                }
                else
                {
                    throw new Exception(string.Format("GitHub responded with the status code, '{0}'.", response.StatusCode));
                }
            }

            return response;
        }

        public (bool success, List<T> items, string message, Exception exception) GetWithPagination<T>(GitHubRestRequest request, int? itemsPerPage = null)
        {
            try
            {
                int perPage = itemsPerPage ?? 100;
                int page = 1;
                List<T> allItems = new List<T>();
                List<T> items = new List<T>();

                // Paging stops after the first page shorter than perPage. For example, 250 items
                // at 100 per page take pages of 100, 100 and 50, while exactly 200 items take a
                // third, empty page.
                while (page == 1 || items.Count == perPage)
                {
                    // The paging parameters are replaced on every loop on the same request.
                    request.AddOrUpdateParameter("per_page", perPage.ToString(), ParameterType.QueryString);
                    request.AddOrUpdateParameter("page", page.ToString(), ParameterType.QueryString);

                    RestResponse<List<T>> response = Execute<List<T>>(request);
                    if (response != null && response.Data != null)
                    {
                        items = response.Data;
                        allItems.AddRange(items);
                    }
                    else
                    {
                        // Missing data ends paging with a failure, discarding items gathered from
                        // earlier pages.
                        return (false, null, string.Format("The response returned a '{0}' error.", response.StatusCode), new Exception(response.Content));
                    }

                    page++;
                }

                return (true, allItems, null, null);
            }
            catch (Exception ex)
            {
                // Exceptions from Execute, including GitHub's error messages, become a failure
                // tuple here.
                return (false, null, "An unexpected error occurred.", ex);
            }
        }
    }
}
