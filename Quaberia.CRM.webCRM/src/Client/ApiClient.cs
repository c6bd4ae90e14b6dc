using System.Net;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using RestSharp;

namespace Quaberia.CRM.webCRM.Client
{
    /// <summary>
    /// Sends the calls of the Api classes to the webCRM REST API with the access token of the
    /// connection, JSON in and out (unset values left out), and saves them to files when debug
    /// logging is on. An error answer becomes an ApiException; a refused token closes the
    /// connection.
    /// </summary>
    public class ApiClient : IQuaberiaRestClient
    {
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly webCRMConnection m_Connection;
        private readonly RestClient m_RestClient;

        public bool SaveAPIDataToFile { get; set; }

        /// <summary>
        /// Whether the connection still holds its access token.
        /// </summary>
        public bool IsOpen
        {
            get { return m_Connection.IsOpen; }
        }

        public ApiClient(webCRMConnection connection)
        {
            m_Connection = connection;
            m_RestClient = new RestClient(Consts.BasePath);
            m_RestClient.SetupRestClientFromQuaberiaSettings();
        }

        internal RestRequest NewRequest(Method method, string resource, object body = null)
        {
            var request = new RestRequest(resource, method);
            if (body != null)
            {
                request.AddStringBody(JsonConvert.SerializeObject(body, SerializerSettings), DataFormat.Json);
            }
            return request;
        }

        /// <summary>
        /// Sends the request; with errorAllowed an error answer is returned instead of thrown.
        /// </summary>
        internal RestResponse Execute(RestRequest request, bool errorAllowed = false)
        {
            if (!string.IsNullOrEmpty(m_Connection.Token))
            {
                request.AddHeader("Authorization", "Bearer " + m_Connection.Token);
            }
            request.SaveToFile(this, Consts.Connector);
            var response = m_RestClient.ExecuteAsync(request).Result;
            response.SaveToFile(this, Consts.Connector);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                m_Connection.Close();
            }
            if (!errorAllowed && !response.IsSuccessful)
            {
                throw Error(response);
            }
            return response;
        }

        internal static ApiException Error(RestResponse response)
        {
            if (response.StatusCode == 0)
            {
                return new ApiException(0, response.ErrorMessage, "webCRM could not be reached");
            }
            return new ApiException((int)response.StatusCode, response.Content, string.Format("webCRM answered {0} ({1})", (int)response.StatusCode, response.StatusCode));
        }

        internal T Deserialize<T>(RestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content, SerializerSettings);
        }
    }
}
