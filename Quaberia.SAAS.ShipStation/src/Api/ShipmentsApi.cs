/*
 * Wraps the shipments listing endpoint. ListShipments converts paging values and optional filters
 * into query parameters. The shared ApiClient then sends the GET and deserializes a
 * ShipmentPagedResponse.
 */
using System;
using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using System.Web;
using RestSharp;

namespace Quaberia.SAAS.ShipStation.Api
{
    public class ShipmentsApi : BaseApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentsApi"/> class
        /// using ApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        internal ShipmentsApi(ApiClient apiClient)
            : base(apiClient) { }

        internal ShipmentPagedResponse ListShipments(
            int page,
            int pageSize,
            int? storeId = null,
            bool? includeShipmentItems = null,
            DateTime? createDateStart = null,
            int? orderId = null,
            string orderNumber = null
            )
        {
            // Only page and pageSize are mandatory; each filter below is added only when it has a
            // value.
            var queryParams = new Dictionary<string, string>()
            {
                { "page", page.ToString() },
                { "pageSize", pageSize.ToString() },
            };

            if (storeId.HasValue)
            {
                queryParams.Add("storeId", storeId.ToString());
            }
            if (includeShipmentItems.HasValue)
            {
                // bool ToString yields True or False with a capital first letter, and that text is
                // sent as is.
                queryParams.Add("includeShipmentItems", includeShipmentItems.ToString());
            }
            if (createDateStart.HasValue)
            {
                // createDateStart uses the same invariant yyyy-MM-dd HH:mm:ss format as the other
                // listing calls.
                queryParams.Add("createDateStart", createDateStart.Value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            }
            if (orderId.HasValue)
            {
                queryParams.Add("orderId", orderId.ToString());
            }
            // An empty orderNumber counts as absent.
            if (!String.IsNullOrEmpty(orderNumber))
            {
                queryParams.Add("orderNumber", orderNumber);
            }

            return this.Client.CallApi<ShipmentPagedResponse>("shipments", Method.Get, queryParams);
        }
    }
}
