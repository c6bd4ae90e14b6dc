using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Represents the order API.
    /// </summary>
    public class OrderApi : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="OrderApi"/> class.
        /// </summary>
        /// <param name="apiClient">The API client.</param>
        public OrderApi(ShopifyRestApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Retrieves an order with a given ID.
        /// </summary>
        /// <param name="orderId">The ID for the order.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns></returns>
        public OrderResponse GetOrder(long orderId, IEnumerable<string> fields = null)
        {
            // The fields filter is the only optional parameter for a single order.
            var parameters = new List<Parameter>();

            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<OrderResponse>($"orders/{orderId}.json", parameters);
        }

        /// <summary>
        /// Retrieves a list of orders.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="createdAtMin">Show orders created on or after the specified date.</param>
        /// <param name="updatedAtMin">Show orders updated on or after the specified date.</param>
        /// <param name="status">Filter orders by their status.</param>
        /// <param name="financialStatus">Filter orders by their financial status.</param>
        /// <param name="fulfillmentStatus">Filter orders by their fulfillment status.</param>
        /// <param name="name">Filter orders by name, such as #1001.</param>
        /// <param name="ids">Retrieve only specific orders by their IDs. Use a comma-separated list to get multiple orders.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns>A list of orders.</returns>
        public OrderListResponse GetOrders(int? limit = null, DateTime? createdAtMin = null, DateTime? updatedAtMin = null, string status = null, string financialStatus = null, string fulfillmentStatus = null, string name = null, IEnumerable<long> ids = null, IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (!String.IsNullOrEmpty(status))
            {
                parameters.Add(new QueryParameter("status", status));
            }

            // "any" is dropped here, so the server default applies to the financial status filter.
            // The count method further down forwards "any" as given.
            if (!String.IsNullOrEmpty(financialStatus) && financialStatus != "any")
            {
                parameters.Add(new QueryParameter("financial_status", financialStatus));
            }

            // As with financial status, "any" is not sent, so the fulfilment filter falls back to
            // the server default.
            if (!String.IsNullOrEmpty(fulfillmentStatus) && fulfillmentStatus != "any")
            {
                parameters.Add(new QueryParameter("fulfillment_status", fulfillmentStatus));
            }

            if (!String.IsNullOrEmpty(name))
            {
                parameters.Add(new QueryParameter("name", name));
            }

            // Ids and name can be combined; both are sent and the server applies them together.
            if ((ids != null) && (ids.Count() > 0))
            {
                parameters.Add(new QueryParameter("ids", String.Join(",", ids)));
            }

            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<OrderListResponse>("orders.json", parameters);
        }

        /// <summary>
        /// Retrieves a count of orders.
        /// </summary>
        /// <param name="createdAtMin">Show orders created on or after the specified date.</param>
        /// <param name="updatedAtMin">Show orders updated on or after the specified date.</param>
        /// <param name="status">Filter orders by their status.</param>
        /// <param name="financialStatus">Filter orders by their financial status.</param>
        /// <param name="fulfillmentStatus">Filter orders by their fulfillment status.</param>
        /// <returns>A count of orders.</returns>
        public CountResponse GetOrderCount(DateTime? createdAtMin = null, DateTime? updatedAtMin = null, string status = null, string financialStatus = null, string fulfillmentStatus = null)
        {
            var parameters = new List<Parameter>();

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (!String.IsNullOrEmpty(status))
            {
                parameters.Add(new QueryParameter("status", status));
            }

            // Unlike GetOrders, "any" is sent through for financial status, so counts and lists
            // can be filtered differently for the same arguments.
            if (!String.IsNullOrEmpty(financialStatus))
            {
                parameters.Add(new QueryParameter("financial_status", financialStatus));
            }

            // "any" is forwarded here as well, unlike in GetOrders.
            if (!String.IsNullOrEmpty(fulfillmentStatus))
            {
                parameters.Add(new QueryParameter("fulfillment_status", fulfillmentStatus));
            }

            return ApiClient.Get<CountResponse>("orders/count.json", parameters);
        }

        /// <summary>
        /// Updates an order.
        /// </summary>
        /// <param name="orderId">The ID for the order.</param>
        /// <param name="order">The order to update.</param>
        /// <returns>The updated order.</returns>
        public OrderResponse UpdateOrder(long orderId, Order order)
        {
            // Null properties of the order are omitted by the serializer, so only the fields that
            // are set are sent for change.
            var request = new OrderResponse { Order = order };
            return ApiClient.Put<OrderResponse, OrderResponse>($"orders/{orderId}.json", request);
        }

        /// <summary>
        /// Gets a list of transactions for an order.
        /// </summary>
        /// <param name="orderId">The ID for the order.</param>
        /// <returns>A list of transactions.</returns>
        public TransactionListResponse GetTransactions(long orderId)
        {
            // Transactions come back in a single response, with no paging parameters.
            return ApiClient.Get<TransactionListResponse>($"orders/{orderId}/transactions.json");
        }

        /// <summary>
        /// Creates a new transaction for an order.
        /// </summary>
        /// <param name="orderId">The ID for the order.</param>
        /// <param name="transaction">The transaction.</param>
        public TransactionResponse CreateTransaction(long orderId, Transaction transaction)
        {
            // The transaction is wrapped in an envelope under the order's path, so the order id in
            // the body is not needed to route it.
            var request = new TransactionResponse { Transaction = transaction };

            return ApiClient.Post<TransactionResponse, TransactionResponse>($"orders/{orderId}/transactions.json", request);
        }

        /// <summary>
        /// Retrieves a list of checkouts.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="createdAtMin">Show checkouts created on or after the specified date.</param>
        /// <param name="updatedAtMin">Show checkouts updated on or after the specified date.</param>
        /// <param name="status">Filter checkouts by their status.</param>
        /// <param name="sinceId">Restrict results to after the specified ID.</param>
        /// <returns>A list of checkouts.</returns>
        public CheckoutListResponse GetCheckouts(int? limit = null, DateTime? createdAtMin = null, DateTime? updatedAtMin = null, string status = null, long? sinceId = null)
        {
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (!String.IsNullOrEmpty(status))
            {
                parameters.Add(new QueryParameter("status", status));
            }

            // since_id is sent together with any date filters; the server applies all of them.
            if (sinceId.HasValue)
            {
                parameters.Add(new QueryParameter("since_id", sinceId.Value.ToString()));
            }

            return ApiClient.Get<CheckoutListResponse>("checkouts.json", parameters);
        }

        /// <summary>
        /// Retrieves a count of checkouts for a shop.
        /// </summary>
        /// <param name="createdAtMin">Count only checkouts that were created after the specified date.</param>
        /// <param name="updatedAtMin">Count only checkouts that were updated after the specified date.</param>
        /// <param name="status">Filter results by the status of the checkouts.</param>
        /// <param name="sinceId">Count only checkouts that were created after the specified checkout ID.</param>
        /// <returns>A count of checkouts.</returns>
        public CountResponse GetCheckoutCount(DateTime? createdAtMin = null, DateTime? updatedAtMin = null, string status = null, long? sinceId = null)
        {
            // The count takes the same filters as the list, except limit.
            var parameters = new List<Parameter>();

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (!String.IsNullOrEmpty(status))
            {
                parameters.Add(new QueryParameter("status", status));
            }

            if (sinceId.HasValue)
            {
                parameters.Add(new QueryParameter("since_id", sinceId.Value.ToString()));
            }

            return ApiClient.Get<CountResponse>("checkouts/count.json", parameters);
        }

        /// <summary>
        /// Retrieves a list of order risks.
        /// </summary>
        /// <param name="orderId">The ID for the order.</param>
        /// <returns>A list of order risks.</returns>
        public OrderRiskListResponse GetRisks(long orderId)
        {
            // Risks are read per order, with no filters.
            return ApiClient.Get<OrderRiskListResponse>($"orders/{orderId}/risks.json");
        }
    }
}
