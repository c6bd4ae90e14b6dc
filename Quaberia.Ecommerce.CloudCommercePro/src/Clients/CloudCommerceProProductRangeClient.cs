/*
 * A product-range client that fetches or adds ranges through the shared dispatcher. It creates
 * live and sandbox clients on each call and lets the dispatcher choose one by environment. Each
 * log label includes an identifying value from the request.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService;
using CloudCommerceProSandboxClient = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeServiceSandbox.CCPProductRangesClient;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
    public class CloudCommerceProProductRangeClient : CCPProductRangesClient
    {
        #region local variables

        private CloudCommerceProConnection.EnvironmentType _environment = CloudCommerceProConnection.EnvironmentType.Live;
        private bool _logRequests = false;
        /// <summary>
        /// Configuration endpoint for the sandbox product-range service.
        /// </summary>
        private string _sandboxEndpointName = "BasicHttpsBinding_CCPProductRanges1";

        #endregion

        #region Public Methods

        /// <summary>
        /// The base client is configured from endpointConfigName, and its Endpoint.Name later
        /// builds each live client.
        /// </summary>
        public CloudCommerceProProductRangeClient(string endpointConfigName, CloudCommerceProConnection.EnvironmentType environment, bool logRequests) : base(endpointConfigName)
        {
            _environment = environment;
            _logRequests = logRequests;
        }

        public ResponseObjectOfAPIProductRange getProductRangeById(RequestObjectOfInt32 request)
        {
            CCPProductRangesClient client = new CCPProductRangesClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // Range ID 15 in live mode gives the label Live_getProductRangeById_15.
            return CloudCommerceProClient<RequestObjectOfInt32, CCPProductRangesClient, ResponseObjectOfAPIProductRange,
                CloudCommerceProApiProductRangeServiceSandbox.RequestObjectOfInt32, CloudCommerceProSandboxClient, 
                CloudCommerceProApiProductRangeServiceSandbox.ResponseObjectOfAPIProductRange>.ProcessLogRequestsMethod(_logRequests, request, client,
                sandboxClient, "getProductRangeById", _environment, string.Format("getProductRangeById_{0}", request.Content));
        }

        public ResponseObjectOfAPIProductRange addProductRange(RequestObjectOfAPIProductRange request)
        {
            CCPProductRangesClient client = new CCPProductRangesClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // String concatenation treats a null Name as empty, giving "addProductRange_";
            // request.Content itself must be non-null, since it is read before the dispatcher's
            // try block.
            return CloudCommerceProClient<RequestObjectOfAPIProductRange, CCPProductRangesClient, ResponseObjectOfAPIProductRange,
                CloudCommerceProApiProductRangeServiceSandbox.RequestObjectOfAPIProductRange, CloudCommerceProSandboxClient,
                CloudCommerceProApiProductRangeServiceSandbox.ResponseObjectOfAPIProductRange>.ProcessLogRequestsMethod(_logRequests, request, client,
                sandboxClient, "addProductRange", _environment, "addProductRange_" + request.Content.Name);
        }

        #endregion
    }
}
