/*
 * Submits vendor invoices with a single POST to the payments invoices path. The reply is read as
 * ApiResponse<TransactionIdPayload>, a wrapper around the transaction id payload. The direct
 * fulfillment submit calls, by contrast, return the payload itself.
 */
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;
using Order = Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder.Order;
using OrderList = Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder.OrderList;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    public class VendorInvoiceApi : BaseApi
    {
        public VendorInvoiceApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// 
        /// Submits invoices for a vendor.
        /// </summary>
        /// <param name="body"></param>
        [RateLimit(10, 10)]
        public ApiResponse<TransactionIdPayload> SubmitInvoices(SubmitInvoicesRequest body)
        {
            // The first argument reads "VendorInvoiceApi.SubmitInvoices". The body is passed on as
            // given, and this method makes no checks on it.
            return ApiClient.Post<SubmitInvoicesRequest, ApiResponse<TransactionIdPayload>>(nameof(VendorInvoiceApi) + "." + nameof(SubmitInvoices), "/vendor/payments/v1/invoices", body);
        }
        #endregion
    }
}
