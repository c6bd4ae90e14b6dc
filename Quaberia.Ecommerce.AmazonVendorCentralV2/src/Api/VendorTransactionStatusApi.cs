/*
 * Fetches the status of a vendor transaction by id with one GET and returns it inside ApiResponse.
 * The direct fulfillment status lookup returns TransactionStatus unwrapped.
 */
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorTransactionStatus;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    public class VendorTransactionStatusApi : BaseApi
    {
        public VendorTransactionStatusApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// 
        /// returns the status of a transaction given a transactionId.
        /// </summary>
        /// <param name="transactionId"></param>
        [RateLimit(10, 10)]
        public ApiResponse<TransactionStatus> GetTransaction(string transactionId)
        {
            // The id becomes the last path segment, so "abc" gives
            // /vendor/transactions/v1/transactions/abc. No query list is sent.
            var resourcePath = "/vendor/transactions/v1/transactions/" + transactionId;

            return ApiClient.Get<ApiResponse<TransactionStatus>>(nameof(VendorTransactionStatusApi) + "." + nameof(GetTransaction), resourcePath, null);
        }
        #endregion
    }
}
