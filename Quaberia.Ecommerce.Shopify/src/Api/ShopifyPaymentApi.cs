/*
 * Wraps the Shopify Payments endpoints for one payout, a filtered payout list and balance
 * transactions. Each method builds a resource path relative to the client's versioned base URL. It
 * adds a query parameter only for each filter the caller supplied. It then passes the path and
 * parameters to the shared ShopifyRestApiClient.Get, which throttles, sends, turns error statuses
 * into exceptions and returns the deserialized body.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    public class ShopifyPaymentApi : BaseApi
    {
        public ShopifyPaymentApi(ShopifyRestApiClient apiClient) : base(apiClient) {}

        /// <summary>
        /// The id is placed straight into the path, so 123 gives
        /// "shopify_payments/payouts/123.json"; a missing payout surfaces as the exception thrown
        /// by the client for a 4xx status.
        /// </summary>
        public PayoutResponse GetPayout(long payoutId)
        {
            var resource = $"shopify_payments/payouts/{payoutId}.json";
            var response = ApiClient.Get<PayoutResponse>(resource);

            return response;
        }

        /// <summary>
        /// All filters are optional and independent: a null value, or a null or empty status, adds
        /// nothing, so calling with no arguments requests the plain list.
        /// </summary>
        public PayoutListResponse GetPayouts(DateTime? date = null, DateTime? dateMin = null, DateTime? dateMax = null, long? lastId = null, long? sinceId = null, string status = null)
        {
            var parameters = new List<Parameter>();
            if (date.HasValue)
            {
                // Only year, month and day are sent, so any time of day on the argument is
                // dropped; date_min and date_max below are formatted the same way.
                parameters.Add(new QueryParameter("date", date.Value.ToString("yyyy-MM-dd")));
            }
            if (dateMin.HasValue)
            {
                parameters.Add(new QueryParameter("date_min", dateMin.Value.ToString("yyyy-MM-dd")));
            }
            if (dateMax.HasValue)
            {
                parameters.Add(new QueryParameter("date_max", dateMax.Value.ToString("yyyy-MM-dd")));
            }
            if (lastId.HasValue)
            {
                parameters.Add(new QueryParameter("last_id", lastId.Value.ToString()));
            }
            if (sinceId.HasValue)
            {
                parameters.Add(new QueryParameter("since_id", sinceId.Value.ToString()));
            }
            if (!string.IsNullOrEmpty(status))
            {
                parameters.Add(new QueryParameter("status", status));
            }

            var resource = $"shopify_payments/payouts.json";
            var response = ApiClient.Get<PayoutListResponse>(resource, parameters);

            return response;
        }

        public BalanceTransactionListResponse GetBalanceTransactions(long? lastId = null, long? payoutId = null, string payoutStatus = null, long? sinceId = null, bool? test = null)
        {
            var parameters = new List<Parameter>();
            if (lastId.HasValue)
            {
                parameters.Add(new QueryParameter("last_id", lastId.Value.ToString()));
            }
            if (payoutId.HasValue)
            {
                parameters.Add(new QueryParameter("payout_id", payoutId.Value.ToString()));
            }
            if (!string.IsNullOrEmpty(payoutStatus))
            {
                parameters.Add(new QueryParameter("payout_status", payoutStatus));
            }
            if (sinceId.HasValue)
            {
                parameters.Add(new QueryParameter("since_id", sinceId.Value.ToString()));
            }
            if (test.HasValue)
            {
                // bool.ToString() yields "True" or "False" with a capital letter, and that exact
                // text is sent as the test value.
                parameters.Add(new QueryParameter("test", test.Value.ToString()));
            }

            var resource = $"shopify_payments/balance/transactions.json";
            var response = ApiClient.Get<BalanceTransactionListResponse>(resource, parameters);

            return response;
        }
    }
}
