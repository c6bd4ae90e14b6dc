using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;

namespace Quaberia.SAAS.Eskimo.Api
{
    /// <summary>
    /// Where the clients send their requests, the headers sent with each and the helper that makes
    /// the calls; the default exception factory turns failed responses into EskimoApiException.
    /// </summary>
    public class EskimoConfiguration
    {
        public EskimoConfiguration() : this(false)
        {
        }

        public EskimoConfiguration(bool saveAPIDataToFile)
        {
            BasePath = "https://api.eskimo.test/";
            DefaultHeader = new Dictionary<string, string>();
            EskimoApiClient = new EskimoApiClient(BasePath);
        }

        public string BasePath { get; set; }

        public Dictionary<string, string> DefaultHeader { get; set; }

        public EskimoApiClient EskimoApiClient { get; set; }

        public static readonly EskimoExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new EskimoApiException(status, $"Error calling {methodName}: {response.Content}");
            }
            if (status == 0)
            {
                return new EskimoApiException(status, $"Error calling {methodName}: {response.ErrorMessage}");
            }
            return null;
        };
    }

    /// <summary>
    /// Makes the HTTP calls for the clients and converts bodies to and from JSON.
    /// </summary>
    public class EskimoApiClient
    {
        private readonly string _basePath;

        public EskimoApiClient(string basePath)
        {
            _basePath = basePath;
        }

        public string SelectHeaderContentType(string[] contentTypes)
        {
            return contentTypes.FirstOrDefault(c => c.ToLowerInvariant().Contains("json")) ?? contentTypes.FirstOrDefault();
        }

        public string SelectHeaderAccept(string[] accepts)
        {
            if (accepts.Length == 0) return null;
            return accepts.Any(a => a.ToLowerInvariant().Contains("json")) ? "application/json" : string.Join(",", accepts);
        }

        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public object Deserialize(RestResponse response, Type type)
        {
            return JsonConvert.DeserializeObject(response.Content, type);
        }

        public object CallApi(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType, string accessToken)
        {
            var client = new RestClient(_basePath);
            var request = new RestRequest(path, method);
            foreach (var param in pathParams) request.AddUrlSegment(param.Key, param.Value);
            foreach (var param in headerParams) request.AddHeader(param.Key, param.Value);
            foreach (var param in queryParams) request.AddQueryParameter(param.Key, param.Value);
            foreach (var param in formParams) request.AddParameter(param.Key, param.Value);
            if (!string.IsNullOrEmpty(accessToken)) request.AddHeader("Authorization", "Bearer " + accessToken);
            if (postBody != null) request.AddStringBody(postBody.ToString(), contentType);
            return client.Execute(request);
        }
    }

    /// <summary>
    /// A result with its status code and headers.
    /// </summary>
    public class EskimoApiResponse<T>
    {
        public EskimoApiResponse(int statusCode, IDictionary<string, string> headers, T data)
        {
            StatusCode = statusCode;
            Headers = headers;
            Data = data;
        }

        public int StatusCode { get; private set; }

        public IDictionary<string, string> Headers { get; private set; }

        public T Data { get; private set; }
    }

    /// <summary>
    /// A failed call, with the HTTP status of its answer.
    /// </summary>
    public class EskimoApiException : Exception
    {
        public EskimoApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; set; }
    }
}
