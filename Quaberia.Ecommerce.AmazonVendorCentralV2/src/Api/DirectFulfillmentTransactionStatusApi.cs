/*
 * Looks up the status of one direct fulfillment transaction by id through a single GET. It returns
 * the bare TransactionStatus model rather than a wrapped response.
 */
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentTransactionStatus_2021_12_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    public class DirectFulfillmentTransactionStatusApi : BaseApi
    {
        public DirectFulfillmentTransactionStatusApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// Gets the status for the specified transactionId.
        /// </summary>
        /// <param name="transactionId"></param>
        [RateLimit(10, 10)]
        public TransactionStatus GetTransaction(string transactionId)
        {
            // The id is appended directly as the final path segment. No query parameters are
            // needed, so null is passed for them.
            var resourcePath = "/vendor/directFulfillment/transactions/2021-12-28/transactions/" + transactionId;

            return ApiClient.Get<TransactionStatus>(nameof(DirectFulfillmentTransactionStatusApi) + "." + nameof(GetTransaction), resourcePath, null);
        }
        #endregion
    }
}
