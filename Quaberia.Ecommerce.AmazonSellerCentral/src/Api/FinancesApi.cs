using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Extensions;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    /// <summary>
    /// The Finances v0 operations that list financial events, by posted date or for one order.
    /// </summary>
    public class FinancesApi : BaseApi
    {
        public FinancesApi(AmazonSellerCentralClient client) : base(client) { }

        [RateLimit(0.5, 30)]
        public ApiResponse<ListFinancialEventsPayload> ListFinancialEvents(int? maxResultsPerPage = null, DateTime? postedAfter = null, DateTime? postedBefore = null, string nextToken = null)
        {
            var queryParams = new List<Parameter>();
            if (maxResultsPerPage != null) queryParams.Add(new QueryParameter("MaxResultsPerPage", maxResultsPerPage.ToString(), true));
            if (postedAfter != null) queryParams.Add(new QueryParameter("PostedAfter", postedAfter.Value.ToAmazonFormat(), true));
            if (postedBefore != null) queryParams.Add(new QueryParameter("PostedBefore", postedBefore.Value.ToAmazonFormat(), true));
            if (nextToken != null) queryParams.Add(new QueryParameter("NextToken", nextToken, true));

            return ApiClient.Get<ApiResponse<ListFinancialEventsPayload>>($"{nameof(FinancesApi)}.{nameof(ListFinancialEvents)}", "/finances/v0/financialEvents", queryParams);
        }

        [RateLimit(0.5, 30)]
        public ApiResponse<ListFinancialEventsPayload> ListFinancialEventsByOrderId(string orderId, int? maxResultsPerPage = null, string nextToken = null)
        {
            AssertParameterProvided(orderId, nameof(orderId), nameof(ListFinancialEventsByOrderId));

            var queryParams = new List<Parameter>();
            if (maxResultsPerPage != null) queryParams.Add(new QueryParameter("MaxResultsPerPage", maxResultsPerPage.ToString(), true));
            if (nextToken != null) queryParams.Add(new QueryParameter("NextToken", nextToken, true));

            return ApiClient.Get<ApiResponse<ListFinancialEventsPayload>>($"{nameof(FinancesApi)}.{nameof(ListFinancialEventsByOrderId)}", $"/finances/v0/orders/{orderId}/financialEvents", queryParams);
        }
    }
}
