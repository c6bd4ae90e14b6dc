/*
 * Wraps the generated products service client so that every product operation goes through one
 * generic helper, CloudCommerceProClient<...>.ProcessLogRequestsMethod. The constructor stores the
 * target environment and a logging flag. Each public method then builds a fresh live proxy from
 * this instance's endpoint name and a fresh sandbox proxy from a fixed configuration name. It
 * passes both to the helper, along with the request, the flag, the environment, an operation name
 * and a per-call key string. The helper's six type arguments pair each live request, proxy and
 * response type with its sandbox twin, and each method returns the live response type.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
	/// <summary>
	/// Inherits the generated client for its endpoint configuration. The methods read
	/// this.Endpoint.Name, but their service calls go through separate proxy instances rather than
	/// through this object.
	/// </summary>
	public class CloudCommerceProProductsClient : CCPAPIProductsServiceClient
	{
		/// <summary>
		/// The constructor always overwrites this Live default, so every call uses the environment
		/// the caller supplied.
		/// </summary>
		CloudCommerceProConnection.EnvironmentType _environment = CloudCommerceProConnection.EnvironmentType.Live;
		/// <summary>
		/// This class never reads the flag itself. It only forwards it unchanged to the helper on
		/// every call.
		/// </summary>
		bool _logRequests = false;

        /// <summary>
        /// Configuration name for the sandbox proxy. Unlike the live endpoint, it is fixed here
        /// rather than passed in. Every method builds the sandbox proxy even when the environment
        /// is Live, so this name must resolve in the client configuration for any call to succeed.
        /// </summary>
        string _sandboxEndpointName = "BasicHttpsBinding_ICCPAPIProductsService1";

        /// <summary>
        /// The base client resolves its endpoint from endpointConfigName. Each method later reuses
        /// that endpoint's name to configure its own live proxy.
        /// </summary>
        public CloudCommerceProProductsClient(string endpointConfigName, CloudCommerceProConnection.EnvironmentType environment, bool logRequests) : base(endpointConfigName)
		{
			_environment = environment;
			_logRequests = logRequests;
		}

        /// <summary>
        /// Nothing from the request goes into the key, so the last argument to the helper is an
        /// empty string. The single-product lookups below build their key from request data
        /// instead.
        /// </summary>
        public ResponseObjectOfAPIProductList getProducts(RequestObjectOfAPIProductGetProductListRequest request)
        {
            // A new live proxy is created on each call from this instance's endpoint name; this
            // object itself is not used to make the call.
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            // The sandbox proxy is built unconditionally. The helper receives both proxies
            // together with _environment, so no choice between them is made in this method.
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            // The type arguments are ordered live request, live proxy, live response, then the
            // sandbox request, proxy and response. Each position must hold the sandbox counterpart
            // of the same operation's live type.
            return CloudCommerceProClient<RequestObjectOfAPIProductGetProductListRequest,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfAPIProductList,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfAPIProductGetProductListRequest,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfAPIProductList>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "getProducts",
                    _environment,
                    "");
        }

        /// <summary>
        /// Looks up one product by its numeric id; the result is the live single-product response
        /// type.
        /// </summary>
        public ResponseObjectOfAPIProduct getProductByID(RequestObjectOfInt32 request)
        {
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            // The key is built by formatting the request content onto the operation name. For
            // example, Content 42 yields "getProductByID_42".
            return CloudCommerceProClient<RequestObjectOfInt32,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfAPIProduct,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfInt32,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfAPIProduct>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "getProductByID",
                    _environment,
                   string.Format("getProductByID_{0}", request.Content));
        }

        /// <summary>
        /// Takes the live namespace's string request. The sandbox string request type is supplied
        /// separately in the type arguments.
        /// </summary>
        public ResponseObjectOfAPIProduct getProductByManufacturerSKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request)
        {
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            // The key is the operation name plus the SKU text, so "AB-1" gives
            // "getProductByManufacturerSKU_AB-1". A null Content concatenates as empty, giving
            // "getProductByManufacturerSKU_", but a null request throws before the helper runs.
            return CloudCommerceProClient<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfAPIProduct,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfString,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfAPIProduct>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "getProductByManufacturerSKU",
                    _environment,
                   "getProductByManufacturerSKU_" + request.Content);
        }

        /// <summary>
        /// Same flow as the SKU lookup; only the operation name and key prefix differ.
        /// </summary>
        public ResponseObjectOfAPIProduct getProductByExternalProductId(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request)
        {
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            // For example, Content "EXT9" produces the key "getProductByExternalProductId_EXT9".
            return CloudCommerceProClient<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfAPIProduct,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfString,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfAPIProduct>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "getProductByExternalProductId",
                    _environment,
                   "getProductByExternalProductId_" + request.Content);
        }

        /// <summary>
        /// Same flow as the SKU lookup, keyed on the barcode string.
        /// </summary>
        public ResponseObjectOfAPIProduct getProductByBarcode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request)
        {
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            // For example, barcode "5012345" produces the key "getProductByBarcode_5012345". A
            // null Content yields just the prefix.
            return CloudCommerceProClient<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfAPIProduct,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfString,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfAPIProduct>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "getProductByBarcode",
                    _environment,
                   "getProductByBarcode_" + request.Content);
        }

        /// <summary>
        /// Sends a list of SKUs and gets back a list of stock levels. No key is derived from the
        /// list, so the key is empty.
        /// </summary>
        public ResponseObjectOfListOfAPIProductStockLevel GetStockLevelsBySKUList(RequestObjectOfListOfString request)
        {
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            return CloudCommerceProClient<RequestObjectOfListOfString,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfListOfAPIProductStockLevel,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfListOfString,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfListOfAPIProductStockLevel>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "GetStockLevelsBySKUList",
                    _environment,
                   "");
        }

        /// <summary>
        /// Returns the live Int32 response type from the helper, not a product object.
        /// </summary>
        public ResponseObjectOfInt32 AddProduct(RequestObjectOfAPIProduct request)
        {
           CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
           Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
           // The key uses the product's ManufacturerSKU, so request.Content must be non-null, or
           // the call throws before the helper runs. For example, SKU "X1" gives "AddProduct_X1".
           return CloudCommerceProClient<RequestObjectOfAPIProduct,
                  CCPAPIProductsServiceClient,
                  ResponseObjectOfInt32,
                  Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfAPIProduct,
                  Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                  Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfInt32>.ProcessLogRequestsMethod(
                   _logRequests,
                   request,
                   proxy,
                   proxyForSandbox,
                   "AddProduct",
                   _environment,
                  "AddProduct_" + request.Content.ManufacturerSKU);
        }

        /// <summary>
        /// Precondition: request.Content.StockUpdates must be non-null and hold at least one entry.
        /// Its first element is read to build the key, and an empty collection throws before the
        /// helper runs.
        /// </summary>
        public ResponseObjectOfBoolean BatchStockUpdates(RequestObjectOfAPIBulkUpdateStockRequest request)
        {
            CCPAPIProductsServiceClient proxy = new CCPAPIProductsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient(_sandboxEndpointName);
            // Only the first update's SKU goes into the key, even for a batch. Updates for SKUs A,
            // B and C all produce the key "BatchStockUpdates_A".
            return CloudCommerceProClient<RequestObjectOfAPIBulkUpdateStockRequest,
                   CCPAPIProductsServiceClient,
                   ResponseObjectOfBoolean,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.RequestObjectOfAPIBulkUpdateStockRequest,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.CCPAPIProductsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox.ResponseObjectOfboolean>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "BatchStockUpdates",
                    _environment,
                   "BatchStockUpdates_" + request.Content.StockUpdates[0].SKU);
        }
    }
}
