/*
 * An order-service client with four operations. Each one builds a new live client from this
 * instance's endpoint name and a new sandbox client from a fixed endpoint, then passes both to the
 * shared dispatcher. The dispatcher calls only the client that matches the environment and writes
 * the log files when logging is on. The method name strings must match the service methods
 * exactly, because the dispatcher looks them up by reflection.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService;
using CloudCommerceProSandboxClient = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox.CCPApiOrderServiceClient;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
    public class CloudCommerceProOrdersClient : CCPApiOrderServiceClient
    {
        #region local variables

        private CloudCommerceProConnection.EnvironmentType _environment = CloudCommerceProConnection.EnvironmentType.Live;
        private bool _logRequests = false;
        /// <summary>
        /// Configuration endpoint for the sandbox order service, used for every sandbox client this
        /// class creates.
        /// </summary>
        private string _sandboxEndpointName = "BasicHttpsBinding_ICCPApiOrderService1";

        #endregion

        #region Public Methods

        /// <summary>
        /// The environment and logging flag are set once here and apply to every operation on this
        /// instance.
        /// </summary>
        public CloudCommerceProOrdersClient(string endpointConfigName, CloudCommerceProConnection.EnvironmentType environment, bool logRequests) : base(endpointConfigName)
        {
            _environment = environment;
            _logRequests = logRequests;
        }

        public ResponseObjectOfBoolean TestCredentials(RequestObjectOfString request)
        {
            // Both clients are created on each call; the dispatcher invokes only the one that
            // matches _environment.
            CCPApiOrderServiceClient client = new CCPApiOrderServiceClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // No file label is passed, so the logs are named after the method alone, for example
            // timestamp_Live_TestCredentials_request.xml.
            return CloudCommerceProClient<RequestObjectOfString, CCPApiOrderServiceClient, ResponseObjectOfBoolean,
                CloudCommerceProApiOrderServiceSandbox.RequestObjectOfString, CloudCommerceProSandboxClient,
                CloudCommerceProApiOrderServiceSandbox.ResponseObjectOfBoolean>.ProcessLogRequestsMethod(_logRequests, request, client,
                sandboxClient, "TestCredentials", _environment);
        }

        public ResponseObjectOfApiOrderQueryResponse Search(RequestObjectOfApiOrderQuery request)
        {
            CCPApiOrderServiceClient client = new CCPApiOrderServiceClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // Search logs also carry only the method name, so files from successive searches
            // differ only by the timestamp prefix.
            return CloudCommerceProClient<RequestObjectOfApiOrderQuery, CCPApiOrderServiceClient, ResponseObjectOfApiOrderQueryResponse,
                CloudCommerceProApiOrderServiceSandbox.RequestObjectOfApiOrderQuery, CloudCommerceProSandboxClient,
                CloudCommerceProApiOrderServiceSandbox.ResponseObjectOfApiOrderQueryResponse>.ProcessLogRequestsMethod(_logRequests, request, client,
                sandboxClient, "Search", _environment);
        }

        public ResponseObjectOfAPIOrder getOrderById(RequestObjectOfInt32 request)
        {
            CCPApiOrderServiceClient client = new CCPApiOrderServiceClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // The order ID in request.Content goes into the log label, so order 1234 in sandbox
            // mode gives Sandbox_getOrderById_1234.
            return CloudCommerceProClient<RequestObjectOfInt32, CCPApiOrderServiceClient, ResponseObjectOfAPIOrder,
                CloudCommerceProApiOrderServiceSandbox.RequestObjectOfInt32, CloudCommerceProSandboxClient,
                CloudCommerceProApiOrderServiceSandbox.ResponseObjectOfAPIOrder>.ProcessLogRequestsMethod(_logRequests, request, client,
                sandboxClient, "getOrderById", _environment, string.Format("getOrderById_{0}", request.Content));
        }

        public ResponseObjectOfOrderDetail getOrderDetailsById(RequestObjectOfInt32 request)
        {
            CCPApiOrderServiceClient client = new CCPApiOrderServiceClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // This uses the same request type as getOrderById, but its label starts with its own
            // method name, so logs of the two calls for the same ID stay separate.
            return CloudCommerceProClient<RequestObjectOfInt32, CCPApiOrderServiceClient, ResponseObjectOfOrderDetail,
                CloudCommerceProApiOrderServiceSandbox.RequestObjectOfInt32, CloudCommerceProSandboxClient,
                CloudCommerceProApiOrderServiceSandbox.ResponseObjectOfOrderDetail>.ProcessLogRequestsMethod(_logRequests, request, client,
                sandboxClient, "getOrderDetailsById", _environment, string.Format("getOrderDetailsById_{0}", request.Content));
        }

        #endregion
    }
}
