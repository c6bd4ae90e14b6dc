using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.RoyalMail.Model;
using Quaberia.SAAS.RoyalMail.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace Quaberia.SAAS.RoyalMail.Api
{
    public class RoyalMailApiClient : RestClient
    {
        private readonly RoyalMailConnection _connection;
        private readonly NewtonsoftJsonSerializer _serializer;

        public TrackingV2Api TrackingV2 { get; private set; }

        public RoyalMailApiClient(RoyalMailConnection connection) : base($"https://api.royalmail.net")
        {
            _connection = connection;

            _serializer = new NewtonsoftJsonSerializer();

            this.SetupRestClientFromQuaberiaSettings();

            UseSerializer(() => new NewtonsoftJsonSerializer());

            TrackingV2 = new TrackingV2Api(this);
        }

        public RestResponse Execute(RestRequest request)
        {
            request.AddHeader("X-IBM-Client-Id", _connection.ClientId);
            request.AddHeader("X-IBM-Client-Secret", _connection.ClientSecret);
            request.AddHeader("X-Accept-RMG-Terms", "yes");

            var response = ExecuteAsync(request).Result;

            while (response.StatusCode == (HttpStatusCode)429)
            {
                if (RunTime.CanLog)
                {
                    var msg = $"A request to the {Consts.SystemName} API was throttled, waiting {Consts.Api.ThrottlingWaitTimeMilliseconds / 1000} seconds before retrying.";
                    RunTime.ActiveWorkflow.Log.Debug(msg);
                }
                Thread.Sleep(Consts.Api.ThrottlingWaitTimeMilliseconds);
                response = ExecuteAsync(request).Result;
            }

            if ((int)response.StatusCode >= 400 || response.StatusCode == 0)
            {
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                ErrorResponse responseError = null;
                try
                {
                    responseError = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
                }
                catch (Exception)
                {
                    // Ignored
                }

                if (!string.IsNullOrEmpty(responseError?.ToString()))
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                    {
                        throw new ConnectionException(responseError.ToString(), _connection);
                    }
                    else
                    {
                        throw new Exception(responseError.ToString());
                    }
                }

                var error = $"The {"Royal Mail"} API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}";
                if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                {
                    throw new ConnectionException(error, _connection);
                }
                else
                {
                    throw new Exception(error);
                }
            }

            return response;
        }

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

            var restResponse = this.Deserialize<T>(Execute(request));

            return GetDataFromResponse(restResponse);
        }

        private T GetDataFromResponse<T>(RestResponse<T> response) where T : new()
        {
            if (response != null)
            {
                if (response.Data != null)
                {
                    return response.Data;
                }

                throw new Exception($"Failed to parse the response from the Royal Mail API." + $" {response.ErrorMessage}");
            }

            throw new Exception("Failed to parse the response from the Royal Mail API.");
        }
    }
}
