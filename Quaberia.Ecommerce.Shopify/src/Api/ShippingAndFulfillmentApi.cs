using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Represents the fulfillment API.
    /// </summary>
    public class ShippingAndFulfillmentApi : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ShippingAndFulfillmentApi"/> class.
        /// </summary>
        /// <param name="apiClient">The API client.</param>
        public ShippingAndFulfillmentApi(ShopifyRestApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Creates a fulfillment for one or many fulfillment orders.
        /// </summary>
        /// <param name="fulfillment">The fulfillment to create.</param>
        /// <returns></returns>
        public FulfillmentResponse CreateFulfillment(FulfillmentPost fulfillment)
        {
            // Unlike the other writes, this uses a separate request type, because the posted shape
            // differs from the fulfilment that comes back.
            var request = new FulfillmentPostRequest
            {
                Fulfillment = fulfillment
            };

            // The endpoint is not under an order. The target fulfilment orders are identified
            // inside the posted body.
            return ApiClient.Post<FulfillmentPostRequest, FulfillmentResponse>("fulfillments.json", request);
        }

        /// <summary>
        /// Retrieves a list of fulfillment orders for an order.
        /// </summary>
        /// <param name="orderId">The ID for the order.</param>
        /// <returns>A list of fulfillment orders.</returns>
        public FulfillmentOrderListResponse GetFulfillmentOrders(long orderId)
        {
            // Fulfilment orders are read per order and come back in a single response.
            return ApiClient.Get<FulfillmentOrderListResponse>($"orders/{orderId}/fulfillment_orders.json");
        }
    }
}
