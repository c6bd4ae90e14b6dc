/*
 * Wraps the fulfillments listing endpoint. ListFulfillments turns its paging values and optional
 * filters into a string query dictionary. It then hands that dictionary to the shared ApiClient,
 * which sends the GET and deserializes the paged reply.
 */
using System;
using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using System.Web;
using RestSharp;

namespace Quaberia.SAAS.ShipStation.Api
{
    public class FulfillmentsApi : BaseApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FulfillmentsApi"/> class
        /// using ApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        internal FulfillmentsApi(ApiClient apiClient)
            : base(apiClient) { }

        internal FulfillmentPagedResponse ListFulfillments(
            int page, 
            int pageSize, 
            DateTime? createDateStart = null,
            int? orderId = null,
            string orderNumber = null
            )
        {
            // page and pageSize are always sent; each optional filter is added only when it has a
            // value, so omitted filters never reach the request.
            var queryParams = new Dictionary<string, string>()
            {
                { "page", page.ToString() },
                { "pageSize", pageSize.ToString() },
            };

            if (createDateStart.HasValue)
            {
                // The date is written in invariant culture as yyyy-MM-dd HH:mm:ss, so month and
                // day are zero-padded and hours run 00 to 23 whatever the thread culture is.
                queryParams.Add("createDateStart", createDateStart.Value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            }
            if (orderId.HasValue)
            {
                queryParams.Add("orderId", orderId.ToString());
            }
            // An empty orderNumber is treated like null and is not sent.
            if (!String.IsNullOrEmpty(orderNumber))
            {
                queryParams.Add("orderNumber", orderNumber);
            }

            return this.Client.CallApi<FulfillmentPagedResponse>("fulfillments", Method.Get, queryParams);
        }
    }
}
