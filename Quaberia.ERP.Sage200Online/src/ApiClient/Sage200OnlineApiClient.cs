using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;

using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.ApiClient
{
    public class RequestAuthenticator : IAuthenticator
    {
        private readonly Sage200OnlineConnection _connection;
        private readonly string _subscritionKey;

        public RequestAuthenticator(Sage200OnlineConnection connection, string subscriptionKey)
        {
            _connection = connection; 
            _subscritionKey = subscriptionKey;
        }      

        /// <summary>
        /// Runs before every request, so the token is renewed when needed before the bearer header
        /// is built.
        /// </summary>
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // Renew the access token if expired
            _connection.RenewAccessTokenIfExpired(true);

            request.AddHeader("ocp-apim-subscription-key", _subscritionKey);
            request.AddHeader("Authorization", "Bearer " + _connection.AccessToken);

            // The site and company headers are sent only when they are set, so the API applies its
            // own defaults otherwise.
            if (!string.IsNullOrEmpty(_connection.SiteId))
            {
                request.AddHeader("X-Site", _connection.SiteId);
            }

            if (_connection.CompanyId.HasValue)
            {
                request.AddHeader("X-Company", _connection.CompanyId.Value.ToString());
            }

            return new ValueTask();
        }
    }

    /// <summary>
    /// Defines the OData parameter that can be applied to Sage 200 Online API calls.
    /// </summary>
    public class ODataParameters
    {
        /// <summary>
        /// Gets or sets the list of fields that will be returned.
        /// </summary>
        /// <remarks>The result of this property formats into the OData parameter $select.</remarks>
        public List<string> Select { get; set; }

        /// <summary>
        /// Gets or sets the filter query.
        /// </summary>
        /// <remarks>The result of this property formats e into the OData parameter $filter. Do not pass the filter value with a leading $ sign.</remarks>
        public string Filter { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that the records will be ordered by.
        /// </summary>
        /// <remarks>The result of this property formats into the OData parameter $orderby.</remarks>
        public string OrderBy { get; set; }

        /// <summary>
        /// Gets or sets the direction that the records will be ordered by, either ascending or descending.
        /// </summary>
        public OrderEnum OrderDirection { get; set; }

        /// <summary>
        /// Gets or sets the number of records that should be returned.
        /// </summary>
        /// <remarks>The result of this property formats into the OData parameter $top.</remarks>
        public int? Top { get; set; }

        /// <summary>
        /// Gets or sets the number of records that should be skipped.
        /// </summary>
        /// <remarks>The result of this property formats into the OData parameter $skip.</remarks>
        public int? Skip { get; set; }

        /// <summary>
        /// Gets or sets a list of the sub objects that will be expanded on each of the object results.
        /// </summary>
        /// <remarks>The result of this property formats into the OData parameter $expand.</remarks>
        public List<string> Expand { get; set; }

        /// <summary>
        /// Gets or sets whether the total record count will be returned.
        /// </summary>
        public bool Count { get; set; }

        public ODataParameters()
        {
            this.Select = new List<string>();
            this.Expand = new List<string>();
        }     

        /// <summary>
        /// Builds a readable summary for logs. Top, Skip and Expand are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            if (this.Select != null && this.Select.Count > 0)
            {
                builder.Append("Fields: ");
                builder.AppendLine(String.Join(", ", this.Select));
            }

            if (!string.IsNullOrEmpty(this.Filter))
            {
                builder.Append("Filter: ");
                builder.AppendLine(this.Filter);
            }

            if (!string.IsNullOrEmpty(this.OrderBy))
            {        
                builder.AppendFormat("Ordered by {0} {1}\n", this.OrderBy, this.OrderDirection);
            }

            return builder.ToString().TrimEnd();
        }
    }  
  
    public class Sage200OnlineApiClient : IQuaberiaRestClient
    {
        private readonly Sage200OnlineConnection _connection;

        /// <summary>
        /// Gets or sets whether the API response should be saved to the log file.
        /// </summary>
        /// <remarks>This setting is useful when testing and debugging code to view the API responses.</remarks>
        public bool SaveAPIDataToFile { get; set; }

        public Sage200OnlineApiClient(Sage200OnlineConnection connection)
        {
            _connection = connection;
        }

        private T Execute<T>(RestRequest request) where T : new()
        {      
            // A new RestClient is built for every call, so the client settings and the
            // authenticator are applied to each request.
            var client = new RestClient(_connection.BaseApiUrl)
            {
                Authenticator = new RequestAuthenticator(_connection, "YOUR_SUBSCRIPTION_KEY")
            };

            client.SetupRestClientFromQuaberiaSettings();
            client.UseSerializer(() => new NewtonsoftJsonSerializer());

            request.SaveToFile(this, "Sage 200 Online");

            // Blocks synchronously on the async call, because the public methods are synchronous.
            var response = client.ExecuteAsync<T>(request).Result;

            response.SaveToFile(this, "Sage 200 Online");

            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
            {
                string errorMessage = null;

                try
                {
                    // The API's error body may carry a Message field. A body that is missing or
                    // not JSON throws, and the empty catch then falls back to the generic status
                    // text.
                    string message = (string)Newtonsoft.Json.Linq.JObject.Parse(response.Content)["Message"];

                    if (!string.IsNullOrEmpty(message))
                    {
                        errorMessage = message;
                    }
                }
                catch (Exception)
                {
                }

                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = string.Format("The Sage 200 Online API returned the status code {0}: {1}.", (int)response.StatusCode, response.StatusDescription);
                }

                // Raise a connection exception if the response is HtpStatusCode.Unauthorized
                if (response.StatusCode == HttpStatusCode.Unauthorized && _connection != null)
                {
                    throw new ConnectionException(errorMessage, _connection);
                }

                throw new Exception(errorMessage);
            }

            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            // Content is deserialised again with Newtonsoft, so the typed result from ExecuteAsync
            // is not used.
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// Gets the specified API resource.
        /// </summary>
        /// <typeparam name="T">A class defining the response object.</typeparam>
        /// <param name="resource">The resource.</param>
        /// <param name="parameters">OData parameters that may be applied to the API call.</param>
        /// <returns>The results as a list of T.</returns>
        public List<T> Get<T>(string resource, ODataParameters parameters = null) where T : new()
        {
            RestRequest request = new RestRequest();
            request.Resource = resource;

            AddODataParameters(request, parameters);

            return Execute<List<T>>(request);
        }      

        /// <summary>
        /// Posts the data to the specified resource, using the POST method.
        /// </summary>
        /// <typeparam name="T">The type of object that will be returned.</typeparam>
        /// <param name="resource">The resource.</param>
        /// <param name="data">The data.</param>
        /// <returns>The object returned from the Sage 200 Online API.</returns>
        public T Post<T>(string resource, T data) where T : BaseSage200Object, new()
        {
            // external_id is not expected back from the API, so it is copied from the request onto
            // the response to keep the caller's link to its own record.
            string externalId = data.external_id;

            T postResponse = Post<T>(resource, (object)data);

            postResponse.external_id = externalId;

            return postResponse;
        }

        /// <summary>
        /// Posts the data to the specified resource, using the POST method.
        /// </summary>
        /// <remarks>Use this method if the data needs to be serialised using a JSON attribute, such as JsonProperty.</remarks>
        /// <typeparam name="T">The type of object that will be returned.</typeparam>
        /// <param name="resource">The resource.</param>
        /// <param name="data">The data.</param>       
        /// <returns>The object returned from the Sage 200 Online API.</returns>
        public T Post<T>(string resource, object data) where T : new()
        {
            RestRequest request = new RestRequest();

            request.Method = Method.Post;
            request.Resource = resource;

            request.AddJsonBody(data);
            
            return Execute<T>(request);
        }

        /// <summary>
        /// Puts the data to the specified resource, using the PUT method.
        /// </summary>
        /// <typeparam name="T">The type of object that will be returned.</typeparam>
        /// <param name="resource">The resource.</param>
        /// <param name="data">The data.</param>
        /// <returns>The object returned from the Sage 200 Online API.</returns>
        public T Put<T>(string resource, T data) where T : BaseSage200Object, new()
        {
            string externalId = data.external_id;

            T postResponse = Put<T>(resource, (object)data);

            postResponse.external_id = externalId;

            return postResponse;
        }

        /// <summary>
        /// Puts the data to the specified resource, using the PUT method.
        /// </summary>
        /// <typeparam name="T">The type of object that will be returned.</typeparam>
        /// <param name="resource">The resource.</param>
        /// <param name="data">The data.</param>
        /// <returns>The object returned from the Sage 200 Online API.</returns>
        public T Put<T>(string resource, object data) where T : new()
        {
            RestRequest request = new RestRequest();

            request.Method = Method.Put;
            request.Resource = resource;

            request.AddJsonBody(data);
            
            return Execute<T>(request);
        }

        private void AddODataParameters(RestRequest request, ODataParameters parameters)
        {
            if (parameters != null)
            {
                if (parameters.Select != null && parameters.Select.Count > 0)
                {
                    request.AddQueryParameter("$select", string.Join(",", parameters.Select), true);
                }

                if (!string.IsNullOrEmpty(parameters.Filter))
                {
                    request.AddQueryParameter("$filter", parameters.Filter, true);
                }

                if (!string.IsNullOrEmpty(parameters.OrderBy))
                {
                    // Produces, for example, "reference asc"; the direction enum name is used
                    // as-is.
                    request.AddQueryParameter("$orderby", string.Concat(parameters.OrderBy, ' ', parameters.OrderDirection), true);
                }

                if (parameters.Top != null)
                {
                    request.AddQueryParameter("$top", parameters.Top.Value.ToString(), true);
                }

                if (parameters.Skip != null)
                {
                    request.AddQueryParameter("$skip", parameters.Skip.Value.ToString(), true);
                }

                // Cannot use $Top or $Skip without $Orderby
                if(parameters.Top != null || parameters.Skip != null)
                {
                    if(string.IsNullOrEmpty(parameters.OrderBy))
                    {
                        if (string.IsNullOrEmpty(parameters.OrderBy))
                        {
                            request.AddQueryParameter("$orderby", string.Concat("id", ' ', OrderEnum.asc), true);
                        }                     
                    }
                }

                if (parameters.Expand != null && parameters.Expand.Count > 0)
                {
                    request.AddQueryParameter("$expand", string.Join(",", parameters.Expand), true);
                }
            }
        }
    }
}
