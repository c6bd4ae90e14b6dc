/*
 * Wraps a RestSharp client for the Quikflw service and exposes one API object per resource. The
 * constructor points the client at the connection's URL, sets the Basic authorization header and
 * the serializer, and then builds the API objects, handing each this same client. Those objects
 * build requests and call Execute. Execute adds any extra parameters and passes the request and
 * response to SaveToFile. It blocks for the reply and either returns the typed data or raises the
 * service's error text as an exception. Serialize renders records as JSON and leaves out null
 * fields.
 */
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Quikflw.Objects;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Threading;
using Quaberia.SAAS.Quikflw.Api;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Quikflw.Client
{
    public class QuikflwApiClient : RestClient, IQuaberiaRestClient
    {
        /// <summary>
        /// Set in the constructor, where its URL and key are read.
        /// </summary>
        private QuikflwConnection _quikflwConnection
            ;

        // APIs
        public readonly ProductApi Products;

        public readonly QuotationApi Quotations;

        public readonly TaxCodeApi TaxCodes;

        public readonly AccountCodeApi AccountCodes;

        public readonly ClientApi Clients;

        public bool SaveAPIDataToFile { get; set; }

        /// <summary>
        /// Stored by the constructor; Execute does not write to it.
        /// </summary>
        public ILog _log;

        public QuikflwApiClient(QuikflwConnection quikflwConnection, IRestSerializer serializer, ILog log)
            : base(new Uri(quikflwConnection.Url))
        {
            _quikflwConnection = quikflwConnection;

            _log = log;

            UseSerializer(() => serializer);

            // The key is appended as given and is not encoded here, so every request carries
            // exactly this header value.
            this.AddDefaultHeader("Authorization", "Basic " + _quikflwConnection.Base64ApiKey);
            this.SetupRestClientFromQuaberiaSettings();
            // Setup API's
            Products = new ProductApi(this);
            Quotations = new QuotationApi(this);
            TaxCodes = new TaxCodeApi(this);
            AccountCodes = new AccountCodeApi(this);
            Clients = new ClientApi(this);
        }

        public T Execute<T>(RestRequest request, List<Parameter> parameters = null) where T : new()
        {
            // A null list becomes empty, so the loop below runs zero times.
            parameters = parameters ?? new List<Parameter>();

            foreach (var parameter in parameters)
            {
                // The parameters are added to the caller's request object, so reusing one request
                // across calls makes them build up.
                request.AddParameter(parameter);
            }

            //Save API request to file.
            request.SaveToFile(this, "Zigaflow");

            // Waits on the async call and blocks the calling thread until it ends; the new token
            // is never cancelled.
            var response = this.ExecuteAsync<T>(request, new CancellationToken()).Result;

            //Save API response to file.
            response.SaveToFile(this, "Zigaflow");

            // Only 200 counts as success; any other status, including other 2xx codes, goes on to
            // the error handling below.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Data;
            }

            // Expects a body such as {"error":{"message":"..."}}; if the message is missing or
            // empty, the generic exception below is thrown instead.
            var quikflwError = JsonConvert.DeserializeObject<QuikflwError>(response.Content);

            if (!string.IsNullOrEmpty(quikflwError?.Error?.Message))
            {
                throw new Exception(quikflwError.Error.Message);
            }

            throw new Exception($"An unknown error occurred with HTTP Status Code: {response.StatusCode} ({response.ErrorMessage})");
        }

        /// <summary>
        /// Null properties are left out, so nullable fields that were never set are not sent, while
        /// non-nullable ones such as bool or double always are.
        /// </summary>
        public string Serialize(object record)
        {
            return JsonConvert.SerializeObject(record, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
        }
    }
}
