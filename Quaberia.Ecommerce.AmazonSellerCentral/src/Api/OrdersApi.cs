using System.Collections.Generic;
using RestSharp;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    /// <summary>
    /// The Orders v0 operations: a page of orders and the items of one order.
    /// </summary>
    public class OrdersApi : BaseApi
    {
        public OrdersApi(AmazonSellerCentralClient client) : base(client) { }

        /// <summary>
        /// Lists are sent comma-joined; a null filter is left out of the query.
        /// </summary>
        [RateLimit(0.0167, 20)]
        public ApiResponse<OrdersList> GetOrders(List<string> marketplaceIds, string createdAfter = null, string lastUpdatedAfter = null, List<string> orderStatuses = null, List<string> fulfillmentChannels = null, string nextToken = null, List<string> amazonOrderIds = null)
        {
            AssertParameterProvided(marketplaceIds, nameof(marketplaceIds), nameof(GetOrders));

            var queryParams = new List<Parameter>();
            queryParams.Add(new QueryParameter("MarketplaceIds", string.Join(",", marketplaceIds), true));
            if (createdAfter != null) queryParams.Add(new QueryParameter("CreatedAfter", createdAfter, true));
            if (lastUpdatedAfter != null) queryParams.Add(new QueryParameter("LastUpdatedAfter", lastUpdatedAfter, true));
            if (orderStatuses != null) queryParams.Add(new QueryParameter("OrderStatuses", string.Join(",", orderStatuses), true));
            if (fulfillmentChannels != null) queryParams.Add(new QueryParameter("FulfillmentChannels", string.Join(",", fulfillmentChannels), true));
            if (nextToken != null) queryParams.Add(new QueryParameter("NextToken", nextToken, true));
            if (amazonOrderIds != null) queryParams.Add(new QueryParameter("AmazonOrderIds", string.Join(",", amazonOrderIds), true));

            return ApiClient.Get<ApiResponse<OrdersList>>($"{nameof(OrdersApi)}.{nameof(GetOrders)}", "/orders/v0/orders", queryParams);
        }

        [RateLimit(0.5, 30)]
        public ApiResponse<OrderItemsList> GetOrderItems(string orderId, string nextToken = null)
        {
            AssertParameterProvided(orderId, nameof(orderId), nameof(GetOrderItems));

            var queryParams = new List<Parameter>();
            if (nextToken != null) queryParams.Add(new QueryParameter("NextToken", nextToken, true));

            return ApiClient.Get<ApiResponse<OrderItemsList>>($"{nameof(OrdersApi)}.{nameof(GetOrderItems)}", $"/orders/v0/orders/{orderId}/orderItems", queryParams);
        }
    }
}
