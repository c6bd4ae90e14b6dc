using System;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.API
{
    /// <summary>
    /// Sends requests to the Mano Mano API with the connection's API key.
    /// </summary>
    public class ManoManoClient
    {
        private readonly RestClient _client;
        private readonly ManoManoConnection _connection;

        public bool SaveAPIDataToFile { get; set; }

        public ManoManoClient(ManoManoConnection connection)
        {
            _connection = connection;
            _client = new RestClient(new RestClientOptions() { BaseUrl = new Uri(connection.BaseURL) });
            _client.AddDefaultHeader(Consts.API.Headers.APIKey, connection.APIKey ?? "");
        }

        /// <summary>
        /// Executes the request and reads one page of records from the answer.
        /// </summary>
        public RestResponse<ManoManoResponse<T>> Execute<T>(RestRequest request)
        {
            RestResponse response = this.Execute(request);
            RestResponse<ManoManoResponse<T>> result = RestResponse<ManoManoResponse<T>>.FromResponse(response);

            try
            {
                result.Data = JsonConvert.DeserializeObject<ManoManoResponse<T>>(response.Content);
            }
            catch (JsonException ex)
            {
                throw new Exception(string.Format(Consts.API.CouldNotParseRequestErrorMsg, request.Resource), ex);
            }

            return result;
        }

        /// <summary>
        /// Executes the request. Refused credentials throw ConnectionException; other answers are
        /// returned for the caller to check.
        /// </summary>
        public RestResponse Execute(RestRequest request)
        {
            RestResponse response = _client.ExecuteAsync(request).Result;

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
                throw new ConnectionException($"The Mano Mano API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}", _connection);

            if (response.StatusCode == 0 && response.ErrorException != null)
                throw response.ErrorException;

            return response;
        }
    }
}
