using System;
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentSandbox_2021_10_28;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    /// <summary>
    /// Generates test orders against the 2021-10-28 sandbox API; both methods refuse to run unless
    /// the client is in sandbox mode.
    /// </summary>
    public class DirectFulfillmentSandboxApi : BaseApi
    {
        public DirectFulfillmentSandboxApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// Creates orders with certain characterisitics.
        /// 
        /// USAGE NOTE: This resource is only available in the sandbox.
        /// </summary>
        /// <param name="body"></param>
        /// <returns>TransactionIdPayload</returns>
        public TransactionIdPayload GenerateOrderScenarios(GenerateOrderScenarioRequest body)
        {
            // Checked before any request is built, so a production client throws here and never
            // reaches the service.
            if(!ApiClient.UsingSandbox) {
                throw new Exception("Order scenarios can only be generated via the sandbox API.");
            }

            var resourcePath = "/vendor/directFulfillment/sandbox/2021-10-28/orders";
            return ApiClient.Post<GenerateOrderScenarioRequest, TransactionIdPayload>(nameof(DirectFulfillmentSandboxApi) + "." + nameof(GenerateOrderScenarios), resourcePath, body);
        }

        /// <summary>
        /// Gets the status for the specified transactionId.
        /// 
        /// USAGE NOTE: This resource is only available in the sandbox.
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns>TransactionStatus</returns>
        public TransactionStatus GetOrderScenarios(string transactionId)
        {
            // Like GenerateOrderScenarios, this throws a plain Exception before any request when
            // the client is not in sandbox mode.
            if (!ApiClient.UsingSandbox)
            {
                throw new Exception("Order scenarios can only be obtained via the sandbox API.");
            }

            // Appended unescaped; pass the id that GenerateOrderScenarios returned.
            var resourcePath = "/vendor/directFulfillment/sandbox/2021-10-28/transactions/" + transactionId;

            return ApiClient.Get<TransactionStatus>(nameof(DirectFulfillmentSandboxApi) + "." + nameof(GetOrderScenarios), resourcePath, null);
        }

        #endregion
    }
}
