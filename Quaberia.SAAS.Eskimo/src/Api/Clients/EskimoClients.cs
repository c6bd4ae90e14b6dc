using RestSharp;
using System;
using System.Linq;
using System.Collections.Generic;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Objects;
using Quaberia.SAAS.Eskimo.Interfaces;

namespace Quaberia.SAAS.Eskimo.Api.Clients
{
    /// <summary>
    /// Shared call path of the token, customer and product clients: sends the request, lets the
    /// exception factory judge the answer and deserializes its body.
    /// </summary>
    public abstract class EskimoClientBase : IEskimoApiAccessor
    {
        protected string _accessToken;

        protected EskimoClientBase(string accessToken, bool saveAPIDataToFile)
        {
            EskimoConfiguration = new EskimoConfiguration(saveAPIDataToFile);
            EskimoExceptionFactory = Quaberia.SAAS.Eskimo.Api.EskimoConfiguration.DefaultExceptionFactory;
            _accessToken = accessToken;
        }

        public EskimoConfiguration EskimoConfiguration { get; set; }

        public EskimoExceptionFactory EskimoExceptionFactory { get; set; }

        public String GetBasePath()
        {
            return this.EskimoConfiguration.BasePath;
        }

        protected EskimoApiResponse<T> Call<T>(string path, Method method, List<KeyValuePair<String, String>> queryParams, Dictionary<String, String> formParams)
        {
            var headerParams = new Dictionary<String, String>(this.EskimoConfiguration.DefaultHeader);
            headerParams.Add("Accept", "application/json");
            var response = (RestResponse)EskimoConfiguration.EskimoApiClient.CallApi(path, method, queryParams, null, headerParams,
                formParams, new Dictionary<String, FileParameter>(), new Dictionary<String, String>(), "application/json", _accessToken);

            if (EskimoExceptionFactory != null)
            {
                Exception exception = EskimoExceptionFactory(path, response);
                if (exception != null) throw exception;
            }

            return new EskimoApiResponse<T>((int)response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (T)EskimoConfiguration.EskimoApiClient.Deserialize(response, typeof(T)));
        }

        protected static void AddQuery(List<KeyValuePair<String, String>> queryParams, string name, object value)
        {
            if (value == null) return;
            var text = value is DateTime date ? date.ToString("s") : value.ToString();
            queryParams.Add(new KeyValuePair<String, String>(name, text));
        }
    }

    /// <summary>
    /// Obtains a bearer token with the password grant.
    /// </summary>
    public class EskimoAuthorizationClient : EskimoClientBase
    {
        public EskimoAuthorizationClient(string accessToken, bool saveAPIDataToFile = false) : base(accessToken, saveAPIDataToFile)
        {
        }

        public Token GetToken(string username, string password, string grantType)
        {
            return GetTokenWithHttpInfo(username, password, grantType).Data;
        }

        public EskimoApiResponse<Token> GetTokenWithHttpInfo(string username, string password, string grantType)
        {
            var formParams = new Dictionary<String, String>
            {
                { "grant_type", grantType },
                { "username", username },
                { "password", password }
            };
            return Call<Token>("token", Method.Post, new List<KeyValuePair<String, String>>(), formParams);
        }
    }

    /// <summary>
    /// Customer search.
    /// </summary>
    public class EskimoCustomersClient : EskimoClientBase
    {
        public EskimoCustomersClient(string accessToken, bool saveAPIDataToFile = false) : base(accessToken, saveAPIDataToFile)
        {
        }

        public EskimoApiResponse<List<Customer>> GetCustomersWithHttpInfo(DateTime? dateFrom, int? recordLimit, string emailAddress = null, string name = null, string address = null, string postcode = null, string companyName = null, string phone = null, string accountId = null)
        {
            var queryParams = new List<KeyValuePair<String, String>>();
            AddQuery(queryParams, "DateFrom", dateFrom);
            AddQuery(queryParams, "RecordLimit", recordLimit);
            AddQuery(queryParams, "EmailAddress", emailAddress);
            AddQuery(queryParams, "Name", name);
            AddQuery(queryParams, "Address", address);
            AddQuery(queryParams, "Postcode", postcode);
            AddQuery(queryParams, "CompanyName", companyName);
            AddQuery(queryParams, "Phone", phone);
            AddQuery(queryParams, "AccountID", accountId);
            return Call<List<Customer>>("api/Customers/Search", Method.Get, queryParams, new Dictionary<String, String>());
        }
    }

    /// <summary>
    /// Product search with paging.
    /// </summary>
    public class EskimoProductsClient : EskimoClientBase
    {
        public EskimoProductsClient(string accessToken, bool saveAPIDataToFile = false) : base(accessToken, saveAPIDataToFile)
        {
        }

        public EskimoApiResponse<List<Product>> GetProductsWithHttpInfo(DateTime? dateFrom, int? recordCount, int? startPosition, int? recordLimit = null)
        {
            var queryParams = new List<KeyValuePair<String, String>>();
            AddQuery(queryParams, "DateFrom", dateFrom);
            AddQuery(queryParams, "RecordCount", recordCount);
            AddQuery(queryParams, "StartPosition", startPosition);
            AddQuery(queryParams, "MaxRecords", recordLimit);
            return Call<List<Product>>("api/Products/Search", Method.Get, queryParams, new Dictionary<String, String>());
        }
    }
}
