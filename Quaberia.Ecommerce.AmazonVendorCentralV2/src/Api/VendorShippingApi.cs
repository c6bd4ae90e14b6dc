/*
 * Sends vendor shipment confirmations with one POST to the vendor shipping shipmentConfirmations
 * path. The reply is read as ApiResponse<TransactionIdPayload>.
 */
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    public class VendorShippingApi : BaseApi
    {
        public VendorShippingApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// 
        /// Returns an HTTP 200 response if shipment confirmations are successfully submitted.
        /// </summary>
        /// <param name="body"> (optional)</param>
        [RateLimit(10, 10)]
        public ApiResponse<TransactionIdPayload> SubmitShipmentConfirmations(SubmitShipmentConfirmationsRequest body)
        {
            // Shares its method name with the direct fulfillment shipping call. It uses a
            // different request type, path and wrapped return type, so the two cannot be swapped.
            return ApiClient.Post<SubmitShipmentConfirmationsRequest, ApiResponse<TransactionIdPayload>>(nameof(VendorShippingApi) + "." + nameof(SubmitShipmentConfirmations), "/vendor/shipping/v1/shipmentConfirmations", body);
        }
        #endregion
    }
}
