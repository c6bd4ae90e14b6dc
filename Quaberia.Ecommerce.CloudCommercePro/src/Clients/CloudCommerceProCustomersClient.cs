/*
 * A customer-service client that sends SetSageAccountID through the shared dispatcher, which picks
 * the live or sandbox service from the environment given at construction and logs the call if
 * enabled.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService;
using CloudCommerceProSandboxClient = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.CCPApiCustomerServiceClient;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
    public class CloudCommerceProCustomersClient : CCPApiCustomerServiceClient
    {
        #region local variables

        private CloudCommerceProConnection.EnvironmentType _environment = CloudCommerceProConnection.EnvironmentType.Live;
        private bool _logRequests = false;
        /// <summary>
        /// Configuration endpoint for the sandbox service; it is fixed here, while the live
        /// endpoint name comes from the constructor.
        /// </summary>
        private string _sandboxEndpointName = "BasicHttpsBinding_ICCPApiCustomerService1";

        #endregion

        #region Public Methods

        /// <summary>
        /// The endpoint name configures this instance's base client; its Endpoint.Name is reused to
        /// build a new live client on every call.
        /// </summary>
        public CloudCommerceProCustomersClient(string endpointConfigName, CloudCommerceProConnection.EnvironmentType environment, bool logRequests) : base(endpointConfigName)
        {
            _environment = environment;
            _logRequests = logRequests;
        }

        public ResponseObjectOfAPICustomer SetSageAccountID(RequestObjectOfSetSageAccountIDRequest request)
        {
            CCPApiCustomerServiceClient client = new CCPApiCustomerServiceClient(Endpoint.Name);
            CloudCommerceProSandboxClient sandboxClient = new CloudCommerceProSandboxClient(_sandboxEndpointName);

            // request.Content.CustomerID is read here, before the dispatcher's try block, so a
            // null Content throws without writing an exception file. Customer 42 in live mode logs
            // under the label Live_SetSageAccountID_42.
            return CloudCommerceProClient<RequestObjectOfSetSageAccountIDRequest, CCPApiCustomerServiceClient, ResponseObjectOfAPICustomer,
                CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfSetSageAccountIDRequest, CloudCommerceProSandboxClient, 
                CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfAPICustomer>.ProcessLogRequestsMethod(_logRequests, request, client, 
                sandboxClient, "SetSageAccountID", _environment, string.Format("SetSageAccountID_{0}", request.Content.CustomerID));
        }

        #endregion
    }
}
