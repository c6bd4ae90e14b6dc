using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using DorteRen.ProductApiService;

namespace DorteRen
{
    /// <summary>
    /// Client for the product endpoint: get, add or update, delete, search and stock on hand. Each
    /// comes in an async and a blocking form over one lazily created SOAP client.
    /// </summary>
    public class ProductApi : VelriRenApiBase
    {
        /// <summary>
        /// Null until the first call or until MaxReceivedMessageSize is set, and reached only
        /// through setUrlIfNeeded.
        /// </summary>
        ProductApiSoapClient productApi;
        private readonly ApiCredentials credentials;

        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        private bool _wasUriSet;
        private string _codebase;
        private readonly MappingHelper mappingHelper;
        private long _maxReceivedMessageSize;
        private TimeSpan _operationTimeout;


        /// <summary>
        /// Only stored here. It is copied onto the channel at the start of each call, so changing
        /// it never rebuilds the client.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set
            { _operationTimeout = value; }
        }

        public long MaxReceivedMessageSize
        {
            get { return _maxReceivedMessageSize; }
            // This rebuilds the client right away and resolves the URI first if needed. A new
            // limit then applies to the next call without waiting for lazy creation.
            set { _maxReceivedMessageSize = value; resetSoapClient(value); }
        }

        /// <summary>
        /// Creates a new instance of the ProductApiSoapClient
        /// </summary>
        /// <param name="site"></param>
        /// <param name="company"></param>
        /// <param name="integratorLoginUserName"></param>
        /// <param name="integratorLoginPassword"></param>
        /// <param name="cookie"></param>
        /// <param name="clientId"></param>
        /// <exception cref="ArgumentException">Throws an exception if any of the arguments are null/empty</exception>
        public ProductApi(string site, string company, string integratorLoginUserName,
            string integratorLoginPassword, string cookie, string clientId)
        {
            // clientId is not checked here and may be null or empty.
            if (String.IsNullOrEmpty(site) || String.IsNullOrEmpty(company) || String.IsNullOrEmpty(integratorLoginUserName)
                || String.IsNullOrEmpty(integratorLoginPassword) || String.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }


            mappingHelper = new MappingHelper();
            // 2,147,483,647 bytes by default, the largest Int32, though the binding accepts a
            // long.
            _maxReceivedMessageSize = Int32.MaxValue;
            _operationTimeout = TimeSpan.FromMinutes(1);

            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;

            credentials = new ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

		/// <summary>
        /// Creates a new instance of the ProductApiSoapClient
        /// </summary>
        /// <param name="credentials">Wraps up all the credentiails into one parameter to simplify the constructor calls</param>
        public ProductApi(Credentials credentials): this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername,
				credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
		{}

        /// <summary>
        /// Resets the soap client to account for a new max receive size.
        /// </summary>
        /// <param name="maxReceive">The maximum data stream that can be received.</param>
        private void resetSoapClient(long maxReceive)
        {
            // The setter can reach here before any call, so the URI may not be built yet.
            if (false == _wasUriSet)
            {
                setUri();
            }
            // Each reset builds a fresh binding that changes only the receive limit from the
            // BasicHttpsBinding defaults. It replaces any earlier client.
            productApi = new ProductApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = maxReceive }, new EndpointAddress(uri));
        }

        /// <summary>
        /// Sets the is to the appropriate URI value.
        /// </summary>
        private void setUri()
        {
            // The lookup runs only while _codebase is null or empty. Once filled, it is reused.
            if (String.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }
            // _codebase is joined straight to "apis" with no slash added, so it has to carry its
            // own trailing slash.
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ProductApi.asmx");
            _wasUriSet = true;
        }

        /// <summary>
        /// Sets the Uri, if it has not been set.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (false == _wasUriSet)
            {
                setUri();
            }
            // The URI flag alone does not mean a client exists, hence the separate null check.
            if (null == productApi)
            {
                resetSoapClient(this.MaxReceivedMessageSize);
            }
        }

        /// <summary>
        /// Gets a product.
        /// </summary>
        /// <param name="id">The identifier of the product to be returned.</param>
        /// <returns>Returns the requested product.</returns>
        /// <exception cref="ArgumentException">Throws an exception if any parameter is less than zero.</exception>
        public async Task<Product> GetProductAsync(int id)
        {
            try
            {
                // Only negative ids are rejected, and zero passes through to the service. The
                // exception is thrown inside the try, so it also goes through GetAccurateException
                // and surfaces when the task is awaited.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // OperationContextScope is tied to the opening thread and cannot span an await.
                // This flowing scope, resumed with ContinueOnScope, keeps the headers set below
                // attached to the request after the await.
                using (var scope = new FlowingOperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    // Every request carries the app id as the cw-app-id cookie and the client id
                    // as a clientId header, besides the SOAP credentials argument.
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    // Outgoing properties belong to the current scope, so this must sit inside the
                    // using block and before the call.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    // Written to the shared channel on each call, so the latest OperationTimeout
                    // applies.
                    productApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await productApi.GetProductAsync(credentials, id).ContinueOnScope(scope);
                    // The async operation returns a response wrapper with the product under Body.
                    // The blocking form gets the product directly.
                    return mappingHelper.GetLocalProduct(result.Body.GetProductResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Updates a product or adds a new one.
        /// </summary>
        /// <param name="product">The product that is being added or updated.</param>
        /// <returns>Returns the product that was added or updated.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public async Task<Product> AddOrUpdateProductAsync(Product product)
        {
            try
            {
                if (product == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The local product is mapped onto a new service object, and only that object
                    // is sent.
                    var apiParameter =
                        mappingHelper.GetApiProduct(product, new ProductApiService.Product());
                    var result =
                        await productApi.AddOrUpdateProductAsync(credentials, apiParameter).ContinueOnScope(scope);
                    return mappingHelper.GetLocalProduct(result.Body.AddOrUpdateProductResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a product.
        /// </summary>
        /// <param name="id">The identifier of the product being deleted.</param>
        /// <exception cref="ArgumentException">Throws an exception if any parameter is less than zero.</exception>
        [SuppressMessage("Microsoft.Concurrency", "CA8001", Justification = "Reviewed. Suppression is OK here."),
         SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.ServiceModel.OperationContextScope.#ctor(System.ServiceModel.IContextChannel)", Justification = "Reviewed. Suppression is OK here.")]
        public async Task DeleteProductAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Completes with no value, so failures surface only as exceptions.
                    await productApi.DeleteProductAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Returns a collection of products.
        /// </summary>
        /// <param name="conditions">Represents conditions for a SQL WHERE clause.</param>
        /// <param name="orderBy">Specifies a condition that defines how the results are to be ordered.</param>
        /// <param name="limit">Defines the maximum number of rows to be returned. (Default is 25. Maximum is 1,000.)</param>
        /// <param name="skip">Defines the number of rows to skip.</param>
        /// <param name="returnFields">Used to limit the data returned. An empty array returns the following fields: id, name.</param>
        /// <returns>Returns a collection of products.</returns>
        public async Task<List<ProductFindResult>> FindProductsAsync(string conditions, string orderBy, int? limit,
            int? skip, List<string> returnFields)
        {
            // There are no argument checks. conditions, orderBy, limit and skip are sent as given,
            // and a null limit or skip goes as null.
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // A null or empty returnFields list leaves this array empty, which the
                    // parameter notes say returns only id and name.
                    var fields = new ArrayOfString();
                    if (null != returnFields && returnFields.Count > 0)
                    {
                        foreach (var item in returnFields)
                        {
                            fields.Add(item);
                        }
                    }

                    var result =
                        await productApi.FindProductsAsync(credentials, conditions, orderBy, limit, skip, fields).ContinueOnScope(scope);

                    // A null or empty result becomes a new empty list, so callers never get null.
                    // Each row is mapped separately.
                    return result.Body.FindProductsResult == null || result.Body.FindProductsResult.Count <= 0 ?
                        new List<ProductFindResult>() :
                        result.Body.FindProductsResult.Select(r => mappingHelper.GetLocalProductFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Returns an int that represents the quantity on hand for the product.
        /// </summary>
        /// <param name="productQuantityOnHand">The object that gets the product's quantity on hand.</param>
        /// <returns>Returns an int that represents the quantity on hand for the product.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public async Task<int> GetQuantityOnHandAsync(ProductQuantityOnHand productQuantityOnHand)
        {
            try
            {
                // Only null is refused. The object's contents are not checked here.
                if (productQuantityOnHand == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = _operationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiProductQuantityOnHand(productQuantityOnHand, new ProductApiService.ProductQuantityOnHand());

                    var result = await productApi.GetQuantityOnHandAsync(credentials, apiParameter).ContinueOnScope(scope);
                    // The count comes back as a plain int and is returned without mapping.
                    return result.Body.GetQuantityOnHandResult;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets a product.
        /// </summary>
        /// <param name="id">The identifier of the product to be returned.</param>
        /// <returns>Returns the requested product.</returns>
        /// <exception cref="ArgumentException">Throws an exception if any parameter is less than zero.</exception>
        public Product GetProduct(int id)
        {
            try
            {
                // Zero passes. Only negative ids are refused.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // No await follows, so a plain OperationContextScope on the calling thread is
                // sufficient.
                using (new OperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var result = productApi.GetProduct(credentials, id);
                    // The blocking call returns the product itself, with no Body wrapper.
                    return mappingHelper.GetLocalProduct(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Updates a product or adds a new one.
        /// </summary>
        /// <param name="product">The product that is being added or updated.</param>
        /// <returns>Returns the product that was added or updated.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public Product AddOrUpdateProduct(Product product)
        {
            try
            {
                if (product == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (new OperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = OperationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiProduct(product, new ProductApiService.Product());
                    var result =
                        productApi.AddOrUpdateProduct(credentials, apiParameter);
                    return mappingHelper.GetLocalProduct(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a product.
        /// </summary>
        /// <param name="id">The identifier of the product being deleted.</param>
        /// <exception cref="ArgumentException">Throws an exception if any parameter is less than zero.</exception>
        [SuppressMessage("Microsoft.Concurrency", "CA8001", Justification = "Reviewed. Suppression is OK here."),
         SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.ServiceModel.OperationContextScope.#ctor(System.ServiceModel.IContextChannel)", Justification = "Reviewed. Suppression is OK here.")]
        public void DeleteProduct(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (new OperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = OperationTimeout;
                    productApi.DeleteProduct(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Returns a collection of products.
        /// </summary>
        /// <param name="conditions">Represents conditions for a SQL WHERE clause.</param>
        /// <param name="orderBy">Specifies a condition that defines how the results are to be ordered.</param>
        /// <param name="limit">Defines the maximum number of rows to be returned. (Default is 25. Maximum is 1,000.)</param>
        /// <param name="skip">Defines the number of rows to skip.</param>
        /// <param name="returnFields">Used to limit the data returned. An empty array returns the following fields: id, name.</param>
        /// <returns>Returns a collection of products.</returns>
        public List<ProductFindResult> FindProducts(string conditions, string orderBy, int? limit,
            int? skip, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (new OperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Same field handling as the async search: when nothing is added, an empty
                    // array is sent.
                    var fields = new ArrayOfString();
                    if (null != returnFields && returnFields.Count > 0)
                    {
                        foreach (var item in returnFields)
                        {
                            fields.Add(item);
                        }
                    }

                    var result =
                        productApi.FindProducts(credentials, conditions, orderBy, limit, skip, fields);
                    
                    // The blocking call returns the list directly, and a null or empty result
                    // still yields a new empty list.
                    return result == null || result.Count <= 0 ?
                        new List<ProductFindResult>() :
                        result.Select(r => mappingHelper.GetLocalProductFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Returns an int that represents the quantity on hand for the product.
        /// </summary>
        /// <param name="productQuantityOnHand">The object that gets the product's quantity on hand.</param>
        /// <returns>Returns an int that represents the quantity on hand for the product.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public int GetQuantityOnHand(ProductQuantityOnHand productQuantityOnHand)
        {
            try
            {
                if (productQuantityOnHand == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (new OperationContextScope(productApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    productApi.InnerChannel.OperationTimeout = OperationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiProductQuantityOnHand(productQuantityOnHand, new ProductApiService.ProductQuantityOnHand());

                    return productApi.GetQuantityOnHand(credentials, apiParameter);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
    }
}
