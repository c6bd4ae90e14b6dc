using System;
using System.Net;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.JobAdder.Client;
using RestSharp;

namespace Quaberia.SAAS.JobAdder.ApiClient
{
    /// <summary>
    /// Sends requests to the Job Adder API (https://api.jobadder.com/v2/) with the connection's
    /// access token. An unsuccessful answer is asked again up to the given number of retries; a
    /// record that is not found gives null, and any other failure is an exception carrying Job
    /// Adder's answer (a refused token is a ConnectionException).
    /// </summary>
    public class JobAdderApiClient : IQuaberiaRestClient
    {
        public const string ApiUrl = "https://api.jobadder.com/v2/";
        private const string System = "Job Adder";

        private readonly JobAdderConnection _connection;
        private readonly RestClient _restClient;
        private readonly JobAdderJsonSerializer _serializer = new JobAdderJsonSerializer();

        public bool SaveAPIDataToFile { get; set; }

        /// <param name="timeout">Minutes that any request may take; 0 for no limit of the client's own.</param>
        public JobAdderApiClient(JobAdderConnection connection, double timeout = 0)
        {
            _connection = connection;
            var options = new RestClientOptions(ApiUrl);
            if (timeout > 0)
            {
                options.MaxTimeout = (int)TimeSpan.FromMinutes(timeout).TotalMilliseconds;
            }
            _restClient = new RestClient(options);
            _restClient.SetupRestClientFromQuaberiaSettings();
        }

        /// <param name="timeout">Minutes to wait for each answer.</param>
        /// <param name="retries">How many times to ask again after an unsuccessful answer.</param>
        protected T Execute<T>(RestRequest request, double timeout, int retries)
        {
            request.AddHeader("Authorization", "Bearer " + _connection.Token?.AccessToken);
            request.AddHeader("Accept", "application/json");
            request.Timeout = (int)TimeSpan.FromMinutes(timeout).TotalMilliseconds;

            RestResponse response = null;
            for (var attempt = 0; attempt <= retries; attempt++)
            {
                request.SaveToFile(this, System);
                response = _restClient.ExecuteAsync(request).Result;
                response.SaveToFile(this, System);

                if (response.IsSuccessful)
                {
                    return _serializer.Deserialize<T>(response.Content);
                }
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return default(T);
                }
            }

            if (response.StatusCode == 0)
            {
                throw new ConnectionException($"Job Adder could not be reached: {response.ErrorMessage}", _connection);
            }
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new ConnectionException($"Job Adder refused the access token: {response.Content}", _connection);
            }
            throw new Exception($"Job Adder answered {(int)response.StatusCode} ({response.StatusCode}): {response.Content}");
        }
    }
}
