using RestSharp;
using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;
using Order = Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder.Order;
using OrderList = Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder.OrderList;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api
{
    /// <summary>
    /// Reads and acknowledges purchase orders through the v1 orders API. Results come wrapped in
    /// ApiResponse.
    /// </summary>
    public class VendorOrderApi : BaseApi
    {
        public VendorOrderApi(AmazonVendorCentralClient client) : base(client)
        {
        }
        #region Synchronous Operations
        /// <summary>
        /// 
        /// Gets details about a purchase order given a purchaseOrderNumber.
        /// 
        /// Returns an HTTP 404 error, if the input poNumber is not found.
        /// </summary>
        /// <param name="purchaseOrderNumber"></param>
        [RateLimit(10, 10)]
        public ApiResponse<Order> GetPurchaseOrder(string purchaseOrderNumber)
        {
            // Appended unescaped; a slash or query characters in the number change the path.
            return ApiClient.Get<ApiResponse<Order>>(nameof(VendorOrderApi) + "." + nameof(GetPurchaseOrder), "/vendor/orders/v1/purchaseOrders/" + purchaseOrderNumber, null);
        }

        /// <summary>
        /// 
        /// Gets a list of purchase orders created during a time period or changed since a certain time. If nextToken is provided, the API will ignore the other query parameters.
        /// 
        /// If no results are found, an HTTP 200 response is returned with 0 purchase orders.
        /// </summary>
        /// <param name="limit"> (optional)</param>
        /// <param name="createdAfter"> (optional)</param>
        /// <param name="createdBefore"> (optional)</param>
        /// <param name="sortOrder"> (optional)</param>
        /// <param name="nextToken"> (optional)</param>
        /// <param name="includeDetails"> (optional)</param>
        /// <param name="changedAfter"> (optional)</param>
        /// <param name="changedBefore"> (optional)</param>
        /// <param name="poItemState"> (optional)</param>
        /// <param name="isPOChanged"> (optional)</param>
        /// <param name="purchaseOrderState"> (optional)</param>
        /// <param name="orderingVendorCode"> (optional)</param>
        [RateLimit(10, 10)]
        public ApiResponse<OrderList> GetPurchaseOrders(long? limit = null, DateTime? createdAfter = null, DateTime? createdBefore = null, string sortOrder = null, string nextToken = null, bool? includeDetails = null, DateTime? changedAfter = null, DateTime? changedBefore = null, string poItemState = null, bool? isPOChanged = null, string purchaseOrderState = null, string orderingVendorCode = null)
        {
            // This path ends in a slash, unlike the direct-fulfillment list paths.
            const string resourcePath = "/vendor/orders/v1/purchaseOrders/";
            var queryParams = new List<Parameter>();
            // Every filter is optional, and a null or empty one is left out of the query. When
            // nextToken is sent, the summary above says the service ignores the other filters.
            if (limit != null) queryParams.Add(new QueryParameter("limit", limit.ToString(), true));
            // Dates go out in UTC and are truncated to whole seconds, so 10:15:42.900 local at
            // UTC+0 becomes 10:15:42Z.
            if (createdAfter != null) queryParams.Add(new QueryParameter("createdAfter", createdAfter.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (createdBefore != null) queryParams.Add(new QueryParameter("createdBefore", createdBefore.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (!String.IsNullOrEmpty(sortOrder)) queryParams.Add(new QueryParameter("sortOrder", sortOrder, true));
            if (!String.IsNullOrEmpty(nextToken)) queryParams.Add(new QueryParameter("nextToken", nextToken, true));
            // Booleans are written as lowercase "true" or "false"; bool.ToString would give "True"
            // or "False".
            if (includeDetails != null) queryParams.Add(new QueryParameter("includeDetails", (bool)includeDetails ? "true" : "false", true));
            // The changed-date range uses the same whole-second UTC format as the created-date
            // range.
            if (changedAfter != null) queryParams.Add(new QueryParameter("changedAfter", changedAfter.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (changedBefore != null) queryParams.Add(new QueryParameter("changedBefore", changedBefore.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture), true));
            if (!String.IsNullOrEmpty(poItemState)) queryParams.Add(new QueryParameter("poItemState", poItemState, true));
            if (isPOChanged != null) queryParams.Add(new QueryParameter("isPOChanged", (bool)isPOChanged ? "true" : "false", true));
            if (!String.IsNullOrEmpty(purchaseOrderState)) queryParams.Add(new QueryParameter("purchaseOrderState", purchaseOrderState, true));
            if (!String.IsNullOrEmpty(orderingVendorCode)) queryParams.Add(new QueryParameter("orderingVendorCode", orderingVendorCode, true));

            return ApiClient.Get<ApiResponse<OrderList>>(nameof(VendorOrderApi) + "." + nameof(GetPurchaseOrders), resourcePath, queryParams);
        }

        /// <summary>
        /// 
        /// Submits acknowledgement for one or more purchase orders.
        /// </summary>
        /// <param name="body"> (optional)</param>
        [RateLimit(10, 10)]
        public ApiResponse<TransactionIdPayload> SubmitAcknowledgement(SubmitAcknowledgementRequest body)
        {
            // This path has no leading slash, unlike every other path in these classes; keep that
            // in mind if ApiClient joins paths to the base address.
            return ApiClient.Post<SubmitAcknowledgementRequest, ApiResponse<TransactionIdPayload>>(nameof(VendorOrderApi) + "." + nameof(SubmitAcknowledgement), "vendor/orders/v1/acknowledgements", body);
        }
        #endregion
    }
}
