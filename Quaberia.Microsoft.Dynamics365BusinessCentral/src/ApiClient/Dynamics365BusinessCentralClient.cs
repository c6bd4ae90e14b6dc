/*
 * Sends every Business Central call through one RestSharp client that carries the connection, a
 * bearer-token authenticator and a Json.NET serializer. Each resource API object gets this client,
 * so they all share its base URL and error handling. All traffic goes through Execute. It retries
 * throttled (429) responses and turns 4xx, 5xx or status 0 into exceptions. Get, Post, Patch and
 * PerformAction build requests on relative resource paths. Upload moves a patch's ETag into
 * If-Match and puts the caller's ExternalId back on the result. DownloadFile works outside this
 * path, using WebClient with its own token header.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Subclasses RestClient so the resource APIs call Execute and the typed helpers on one shared
    /// instance, reusing its base URL, authenticator and serializer.
    /// </summary>
    public class Dynamics365BusinessCentralClient : RestClient, IQuaberiaRestClient
    {
        // The Quaberia connection
        private Dynamics365BusinessCentralConnection _connection;
        private NewtonsoftJsonSerializer _serializer;

        /// <summary>
        /// Builds the base URL from the connection, so every resource path is relative to one
        /// company. For example, Environment "production" and CompanyId "abc" give
        /// .../v2.0/production/api/v2.0/companies(abc), and the resource "items" is resolved
        /// beneath that.
        /// </summary>
        public Dynamics365BusinessCentralClient(Dynamics365BusinessCentralConnection connection) : this(connection,
            $"https://api.businesscentral.dynamics.com/v2.0/{connection.Environment}/api/v2.0/companies({connection.CompanyId})")
        {
        }

        /// <summary>
        /// Takes an explicit base URL and applies the same authenticator, serializer, settings and
        /// resource APIs as the default constructor.
        /// </summary>
        public Dynamics365BusinessCentralClient(Dynamics365BusinessCentralConnection connection, string baseUrl) : base(baseUrl)
        {
            // The authenticator asks the connection for a token on every request instead of once
            // here.
            Authenticator = new RequestAuthenticator(connection);
            _connection = connection;
            // Registers the serializer that Execute<T> and AddJsonBody go through. It leaves null
            // properties out of the body, so the Id and ETag that Patch and Upload set to null are
            // not sent.
            UseSerializer(() => new NewtonsoftJsonSerializer());

            this.SetupRestClientFromQuaberiaSettings();

            // Set up the API clients
            Accounts = new AccountApi(this);
            // Each resource API gets this same client. The three DefaultDimensionsApi instances
            // differ only in the parent entity name passed in: customers, items or vendors.
            Companies = new CompanyApi(this);
            CustomerDefaultDimentionsApi = new DefaultDimensionsApi(this, "customers");
            Customers = new CustomerApi(this);
            CustomerPayments = new CustomerPaymentApi(this);
            Environments = new EnvironmentApi(this);
            ItemCategories = new ItemCategoryApi(this);
            ItemDefaultDimentionsApi = new DefaultDimensionsApi(this, "items");
            Items = new ItemApi(this);
            Journals = new JournalApi(this);
            JournalLines = new JournalLineApi(this);
            PaymentMethods = new PaymentMethodApi(this);
            PaymentTerms = new PaymentTermApi(this);
            PurchaseInvoices = new PurchaseInvoiceApi(this);
            PurchaseInvoiceLines = new PurchaseInvoiceLineApi(this);
            PurchaseOrders = new PurchaseOrderApi(this);
            PurchaseOrderLines = new PurchaseOrderLineApi(this);
            PurchaseReceipts = new PurchaseReceiptApi(this);
            PurchaseReceiptLines = new PurchaseReceiptLineApi(this);
            SalesCreditMemos = new SalesCreditMemoApi(this);
            SalesCreditMemoLines = new SalesCreditMemoLineApi(this);
            SalesInvoices = new SalesInvoiceApi(this);
            SalesInvoiceLines = new SalesInvoiceLineApi(this);
            SalesOrders = new SalesOrderApi(this);
            SalesOrderLines = new SalesOrderLineApi(this);
            SalesQuotes = new SalesQuoteApi(this);
            SalesQuoteLines = new SalesQuoteLineApi(this);
            SalesShipments = new SalesShipmentApi(this);
            SalesShipmentLines = new SalesShipmentLineApi(this);
            ShipmentMethods = new ShipmentMethodApi(this);
            TaxGroups = new TaxGroupApi(this);
            VendorDefaultDimentionsApi = new DefaultDimensionsApi(this, "vendors");
            Vendors = new VendorApi(this);
            VendorPayments = new VendorPaymentApi(this);
        }

        public bool SaveAPIDataToFile { get; set; }
        public AccountApi Accounts { get; private set; }
        public CompanyApi Companies { get; private set; }
        public DefaultDimensionsApi CustomerDefaultDimentionsApi { get; private set; }
        public CustomerApi Customers { get; private set; }
        public CustomerPaymentApi CustomerPayments { get; private set; }
        public EnvironmentApi Environments { get; private set; }
        public ItemCategoryApi ItemCategories { get; private set; }
        public DefaultDimensionsApi ItemDefaultDimentionsApi { get; private set; }
        public ItemApi Items { get; private set; }
        public JournalApi Journals { get; private set; }
        public JournalLineApi JournalLines { get; private set; }
        public PaymentMethodApi PaymentMethods { get; private set; }
        public PaymentTermApi PaymentTerms { get; private set; }
        public PurchaseInvoiceApi PurchaseInvoices { get; private set; }
        public PurchaseInvoiceLineApi PurchaseInvoiceLines { get; private set; }
        public PurchaseOrderApi PurchaseOrders { get; private set; }
        public PurchaseOrderLineApi PurchaseOrderLines { get; private set; }
        public PurchaseReceiptApi PurchaseReceipts { get; private set; }
        public PurchaseReceiptLineApi PurchaseReceiptLines { get; private set; }
        public SalesCreditMemoApi SalesCreditMemos { get; private set; }
        public SalesCreditMemoLineApi SalesCreditMemoLines { get; private set; }
        public SalesInvoiceApi SalesInvoices { get; private set; }
        public SalesInvoiceLineApi SalesInvoiceLines { get; private set; }
        public SalesOrderApi SalesOrders { get; private set; }
        public SalesOrderLineApi SalesOrderLines { get; private set; }
        public SalesQuoteApi SalesQuotes { get; private set; }
        public SalesQuoteLineApi SalesQuoteLines { get; private set; }
        public SalesShipmentApi SalesShipments { get; private set; }
        public SalesShipmentLineApi SalesShipmentLines { get; private set; }
        public ShipmentMethodApi ShipmentMethods { get; private set; }
        public TaxGroupApi TaxGroups { get; private set; }
        public DefaultDimensionsApi VendorDefaultDimentionsApi { get; private set; }
        public VendorApi Vendors { get; private set; }
        public VendorPaymentApi VendorPayments { get; private set; }

        /// <summary>
        /// Execute queries against this API endpoint.
        /// </summary>
        /// <param name="request">Query to be executed.</param>
        /// <returns>Raw response from the server.</returns>
        public RestResponse Execute(RestRequest request)
        {
            // Every request sent through here is marked as JSON, whatever format the caller set.
            request.RequestFormat = DataFormat.Json;

            RestResponse response;

            try
            {
                request.SaveToFile(this, "Dynamics 365 Business Central");
                // Blocking on ExecuteAsync with .Result wraps failures in an AggregateException.
                // The catch rethrows the inner exception so callers see the original error type.
                response = ExecuteAsync(request).Result;
                response.SaveToFile(this, "Dynamics 365 Business Central");


            }
            catch (AggregateException aggregateException)
            {
                throw aggregateException.InnerException;
            }

            // if we get rate limited retry after 20 seconds
            if (response.StatusCode == (HttpStatusCode)429)
            {
                // Retries at most three times, stopping early once the status is no longer 429.
                // Each retry waits 20 seconds. The worst case is four sends and 60 seconds of
                // waiting, and a fourth 429 falls through to the error handling below as a 4xx.
                for (int x = 0; x < 3 && response.StatusCode == (HttpStatusCode)429; x++)
                {
                    // Logs only when a workflow is active; otherwise the retry happens without a
                    // log entry.
                    if (RunTime.ActiveWorkflow != null)
                        RunTime.ActiveWorkflow.Log.Debug("The API request was throttled. Waiting 20 seconds and retrying.");
                    // Blocks the calling thread for the whole pause.
                    Thread.Sleep(20000);
                    request.SaveToFile(this, "Dynamics 365 Business Central");
                    response = ExecuteAsync(request).Result;
                    response.SaveToFile(this, "Dynamics 365 Business Central");
                }
            }
            // Any 4xx or 5xx status, or no status at all, becomes an exception; only successful responses are returned.
            if ((int)response.StatusCode >= 400 || response.StatusCode == 0)
            {
                // With no body and an exception captured by RestSharp, as in a status 0 connection
                // failure, that exception is rethrown as is instead of being wrapped.
                if (String.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                Model.ErrorResponse errorResponse = null;

                try
                {
                    // Tries to read the standard error envelope. A body in another shape, or no
                    // body, leaves errorResponse null or without a message, and the generic
                    // message below is used instead.
                    errorResponse = JsonConvert.DeserializeObject<Model.ErrorResponse>(response.Content);
                }
                catch (Exception ex)
                {
                }

                if (!String.IsNullOrEmpty(errorResponse?.Error?.Message))
                {
                    // A 401 becomes a ConnectionException that carries the connection, which sets
                    // credential failures apart from other API errors.
                    if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && _connection != null)
                    {
                        // If this is a OAuth connection we can look to digest the message
                        throw new ConnectionException(errorResponse.ToString(), _connection);
                    }
                    throw new ApiException(errorResponse);
                }

                // For example, a 404 with body "Not found" gives: The Dynamics 365 Business
                // Central API responded with status code 404 (NotFound): Not found.
                string message = $"The {"Dynamics 365 Business Central"} API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}";
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && _connection != null)
                {
                        throw new ConnectionException(message, _connection);
                }

                throw new Exception(message);

            }

            // Only statuses from 1 to 399 reach this point.
            return response;
        }

        /// <summary>
        /// Execute GET-style query against this API endpoint.
        /// </summary>
        /// <typeparam name="T">Expected response type.</typeparam>
        /// <param name="request">Query to be executed.</param>
        /// <returns>Either a response of type <code>T</code></returns>
        public RestResponse<T> Execute<T>(RestRequest request) where T : new()
        {
            // Execute has already thrown for error statuses, so deserialization with the
            // registered serializer sees only successful responses.
            var response = Execute(request);
            return this.Deserialize<T>(response);
        }


        /// <summary>
        /// Post data to the API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public T Post<T>(string resource, T data) where T : Model.BaseDynamics365Object, new()
        {
            // The object is sent as is, apart from null properties being dropped by the
            // serializer.
            return Upload(resource, data, Method.Post);
        }

        /// <summary>
        /// Clearing Id changes the caller's object, so data.Id is null after the call. The id must
        /// already be in the resource path. The Update methods do this by building, for example,
        /// "items(" + record.Id + ")" before Patch runs.
        /// </summary>
        public T Patch<T>(string resource, T data) where T : Model.BaseDynamics365Object, new()
        {
            // we can't send up the id, or any etag for that matter.
            data.Id = null;

            return Upload(resource, data, Method.Patch);

        }

        /// <summary>
        /// Shared by Post and Patch: it sends the object through Execute&lt;T&gt; and returns the
        /// server's copy. The caller's ExternalId is captured first and written onto that copy,
        /// overwriting whatever the reply held, including with null.
        /// </summary>
        private T Upload<T>(string resource, T data, Method method) where T : Model.BaseDynamics365Object, new()
        {
            // we will use the external id if it is present - but only on responses
            string externalId = data.ExternalId;


            RestRequest request = new()
            {
                Method = method,
                Resource = resource
            };
                // On a patch the ETag goes into If-Match and is then set to null, so the
                // null-ignoring serializer leaves it out of the body. Like the Id change in Patch,
                // this alters the caller's object.
                if (method == Method.Patch && !String.IsNullOrEmpty(data.ODataETag))
                {
                    // 12/4/2022 you can't specify an empty body tag, and an if-match header.
                    request.AddHeader("If-Match", data.ODataETag);
                    data.ODataETag = null;
                }
                request.AddJsonBody(data);



            var response = Execute<T>(request);
            if (response != null)
            {
                // Data is null when the successful body was empty or could not be read as T.
                // RestSharp's error message is then appended to the exception text.
                if (response.Data != null)
                {
                    T result = response.Data;
                    result.ExternalId = externalId;
                    return result;
                }
                else
                {
                    throw new Exception("Failed to parse the response from the Dynamics 365 Business Central API" + " " + response.ErrorMessage);
                }
            }
            else
            {
                throw new Exception("Failed to parse the response from the Dynamics 365 Business Central API");
            }
        }

        /// <summary>
        /// Perform an action, like ship etc
        /// </summary>
        /// <param name="resource"></param>
        public void PerformAction(string resource)
        {
            // Bound actions are POSTs with no body to a path such as
            // journals(id)/Microsoft.NAV.post. The response is discarded, so success means only
            // that Execute did not throw.
            RestRequest request = new()
            {
                Method = Method.Post,
                Resource = resource
            };

            Execute(request);
        }


        /// <summary>
        /// Get single item
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public T Get<T>(string resource, ODataParameters parameters = null) where T : new()
        {
            // Serves both single records and collections: T is the entity for a path like
            // items(id), and ListResponse<T> for a collection path like items.
            RestRequest request = new()
            {
                Method = Method.Get,
                Resource = resource
            };
            AddODataParameters(request, parameters);
            var response = Execute<T>(request);
            if (response != null)
            {
                if (response.Data != null)
                {
                    return response.Data;
                }
                else
                {
                    throw new Exception("Failed to parse the response from the Dynamics 365 Business Central API" + " " + response.ErrorMessage);
                }
            }
            else
            {
                throw new Exception("Failed to parse the response from the Dynamics 365 Business Central API");
            }
        }


        /// <summary>
        /// Downloads outside RestSharp, so Execute's retry, file saving and base URL don't apply.
        /// The url must be absolute, and the bearer token is added by hand here. Returns the bytes
        /// as a Base64 string, or an empty string when url is null or empty.
        /// </summary>
        public string DownloadFile(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                using (var client = new WebClient())
                {
                    try
                    {
                        client.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + _connection.GetAccessToken());
                        return Convert.ToBase64String(client.DownloadData(url));
                        
                    }
                    catch (System.Net.WebException ex)
                    {
                        string errorMessage = null;
                        // A WebException with a response means the server returned an error
                        // status, so its body is read for a message. Without a response, as in a
                        // connection failure, the original exception is wrapped instead.
                        if (ex.Response != null)
                        {
                            string responseContent;

                            using (var errorResponse = ex.Response.GetResponseStream())
                            {
                                using (var reader = new StreamReader(errorResponse))
                                {
                                    responseContent = reader.ReadToEnd(); // Read the raw error response

                                    try
                                    {
                                        // A missing "error" property gives null, and the raw
                                        // content is reported. A non-JSON body, or an "error"
                                        // value that is not a string, throws here; that exception
                                        // is swallowed and the raw content is used as well.
                                        errorMessage = (string)Newtonsoft.Json.Linq.JObject.Parse(responseContent)["error"];
                                    }
                                    catch { } // if we can't read a json error don't worry, we'll use the default.
                                }
                            }
                            if (errorMessage != null)
                            {
                                throw new Exception("Failed to download a file from Dynamics 365 Business Central: " + errorMessage);
                            }
                            else
                            {
                                throw new Exception("Failed to download a file from Dynamics 365 Business Central, the response was: " + responseContent);
                            }
                        }
                        else
                        {
                            throw new Exception("Failed to download a file from Dynamics 365 Business Central", ex);
                        }
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Add OData parameters
        /// </summary>
        /// <param name="request"></param>
        /// <param name="parameters"></param>
        private void AddODataParameters(RestRequest request, ODataParameters parameters)
        {
            // Null parameters add nothing. Each option below becomes a query parameter only when
            // it is set.
            if (parameters != null)
            {
                // Select
                if (parameters.Select != null && parameters.Select.Count > 0)
                {
                    request.AddQueryParameter("$select", string.Join(",", parameters.Select));
                }

                // Filter
                if (!string.IsNullOrEmpty(parameters.Filter))
                {
                    request.AddQueryParameter("$filter", parameters.Filter);
                }

                // OrderBy
                if (!string.IsNullOrEmpty(parameters.OrderBy))
                {
                    // The direction is appended after a space; for example, OrderBy "number" with
                    // OrderDirection asc sends $orderby=number asc.
                    request.AddQueryParameter("$orderby", parameters.OrderBy + ' ' + parameters.OrderDirection);
                }

                // Top
                if (parameters.Top != null)
                {
                    request.AddQueryParameter("$top", parameters.Top.Value.ToString());
                }

                // Skip
                if (parameters.Skip != null)
                {
                    request.AddQueryParameter("$skip", parameters.Skip.Value.ToString());
                }

                // if we are skipping or taking records then orderby becomes mandatory
                if (parameters.Top != null || parameters.Skip != null)
                {
                    // if we are skipping or taking then add an orderBy if it is not set already
                    if (String.IsNullOrEmpty(parameters.OrderBy) && String.IsNullOrEmpty(parameters.OrderBy))
                    {
                        // Paging without an explicit order falls back to sorting by id, ascending.
                        // For example, Top 50 with Skip 100 and no OrderBy sends $top=50,
                        // $skip=100, $orderby=id asc.
                        request.AddQueryParameter("$orderby", "id" + ' ' + OrderEnum.asc);
                    }
                }

                // Expand
                if (parameters.Expand != null && parameters.Expand.Count > 0)
                {
                    // Expand entries are joined with commas, the same way as Select.
                    request.AddQueryParameter("$expand", string.Join(",", parameters.Expand));
                }


            }
        }
    }
}
