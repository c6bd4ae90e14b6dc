/*
 * Exposes the order-returns query through the same pattern as the other clients. The constructor
 * stores the environment and logging flag. GetReturns then builds a live proxy from this
 * instance's endpoint name and a sandbox proxy from a fixed configuration name, and delegates to
 * the generic helper with both.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
	public class CloudCommerceProReturnsClient : CcpApiOrderReturnsServiceClient
	{
		CloudCommerceProConnection.EnvironmentType _environment = CloudCommerceProConnection.EnvironmentType.Live;
		bool _logRequests = false;

        /// <summary>
        /// Fixed configuration name for the sandbox proxy. It is needed on every GetReturns call,
        /// because that proxy is built regardless of environment.
        /// </summary>
        string _sandboxEndpointName = "BasicHttpsBinding_ICcpApiOrderReturnsService1";

        public CloudCommerceProReturnsClient(string endpointConfigName, CloudCommerceProConnection.EnvironmentType environment, bool logRequests) : base(endpointConfigName)
		{
			_environment = environment;
			_logRequests = logRequests;
		}

        /// <summary>
        /// The query carries no identifier that is folded into a key, so the helper receives an
        /// empty key string.
        /// </summary>
        public ResponseObjectOfListOfOrderReturn GetReturns(RequestObjectOfOrderReturnsQuery request)
        {
            CcpApiOrderReturnsServiceClient proxy = new CcpApiOrderReturnsServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnServiceSandbox.CcpApiOrderReturnsServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnServiceSandbox.CcpApiOrderReturnsServiceClient(_sandboxEndpointName);
            return CloudCommerceProClient<RequestObjectOfOrderReturnsQuery,
                   CcpApiOrderReturnsServiceClient,
                   ResponseObjectOfListOfOrderReturn,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnServiceSandbox.RequestObjectOfOrderReturnsQuery,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnServiceSandbox.CcpApiOrderReturnsServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnServiceSandbox.ResponseObjectOfListOfOrderReturn>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "GetReturns",
                    _environment,
                   "");
        }
    }
}
