/*
 * Wraps the generated transaction service client with the same delegation pattern as the products
 * and returns clients. The constructor records the environment and logging flag. Each method
 * creates a live proxy from this instance's endpoint name and a sandbox proxy from a fixed
 * configuration name. It then calls the generic helper with the request, both proxies, an
 * operation name and a key. LogTransactions differs in that it casts the first list element to the
 * local Transaction type to read an id for that key.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
	public class CloudCommerceProTransactionsClient : CcpApiTransactionServiceClient
	{
		CloudCommerceProConnection.EnvironmentType _environment = CloudCommerceProConnection.EnvironmentType.Live;
		bool _logRequests = false;

        /// <summary>
        /// Configuration name for the sandbox proxy. Because both proxies are built on every call,
        /// this entry must resolve even when the environment is Live.
        /// </summary>
        string _sandboxEndpointName = "BasicHttpsBinding_ICcpApiTransactionService1";

        public CloudCommerceProTransactionsClient(string endpointConfigName, CloudCommerceProConnection.EnvironmentType environment, bool logRequests) : base(endpointConfigName)
		{
			_environment = environment;
			_logRequests = logRequests;
		}

        /// <summary>
        /// Searches transactions. The query is not turned into a key, so the helper gets an empty
        /// string.
        /// </summary>
        public ResponseObjectOfTransactionQueryResponse SearchTransactions(RequestObjectOfTransactionQuery request)
        {
            CcpApiTransactionServiceClient proxy = new CcpApiTransactionServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.CcpApiTransactionServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.CcpApiTransactionServiceClient(_sandboxEndpointName);

            // The type arguments follow the live-then-sandbox order for request, proxy and
            // response.
            return CloudCommerceProClient<RequestObjectOfTransactionQuery,
                   CcpApiTransactionServiceClient,
                   ResponseObjectOfTransactionQueryResponse,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.RequestObjectOfTransactionQuery,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.CcpApiTransactionServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.ResponseObjectOfTransactionQueryResponse>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "SearchTransactions",
                    _environment,
                   "");
        }

        /// <summary>
        /// Sends a list of wrapped transactions; the response is also a list of wrappers.
        /// </summary>
        public ResponseObjectOfListOfTransactionWrapper LogTransactions(RequestObjectOfListOfTransactionWrapper request)
        {
            CcpApiTransactionServiceClient proxy = new CcpApiTransactionServiceClient(this.Endpoint.Name);
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.CcpApiTransactionServiceClient proxyForSandbox = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.CcpApiTransactionServiceClient(_sandboxEndpointName);

            // Precondition: request.Content must hold at least one element, and the first must
            // actually be a Transaction. An empty list or another wrapper type throws here, before
            // the helper runs.
            Transaction tr = (Transaction)request.Content[0];

            // Only the first transaction's InternalId goes into the key. A batch whose first entry
            // has InternalId 7 produces "LogTransactions_7" however many entries follow.
            return CloudCommerceProClient<RequestObjectOfListOfTransactionWrapper,
                   CcpApiTransactionServiceClient,
                   ResponseObjectOfListOfTransactionWrapper,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.RequestObjectOfListOfTransactionWrapper,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.CcpApiTransactionServiceClient,
                   Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox.ResponseObjectOfListOfTransactionWrapper>.ProcessLogRequestsMethod(
                    _logRequests,
                    request,
                    proxy,
                    proxyForSandbox,
                    "LogTransactions",
                    _environment,
                   "LogTransactions_" + tr.InternalId);
        }
    }
}
