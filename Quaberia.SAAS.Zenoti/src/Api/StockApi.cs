/*
 * Fetches stock levels for one center at a given moment. It checks the center id, turns the
 * arguments into query parameters and returns the reply as parsed by the shared client's Get.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.SAAS.Zenoti.Model;

namespace Quaberia.SAAS.Zenoti.Api
{
    public class StockApi : BaseApi
    {
        /// <inheritdoc />
        public StockApi(ZenotiApiClient apiClient) : base(apiClient) { }

        public StockResponse GetStock(string centerId, DateTime inventoryDate, string search = null, ProductTypeEnum? productType = null)
        {
            var parameterCollection = new List<Parameter>();
            AssertParameterProvided(centerId, "center_id", "inventory/stock");

            // Required Parameters
            parameterCollection.Add(new QueryParameter("center_id", centerId));
            // Invariant culture keeps the separators fixed whatever the thread culture, so half
            // past two in the afternoon is always written 14:30:00.
            parameterCollection.Add(new QueryParameter("inventory_date", inventoryDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)));

            // Optional Parameters
            if (search != null)
                parameterCollection.Add(new QueryParameter("search", search));

            // An empty search string is still sent; only null is skipped. The product type goes
            // out as its numeric enum value, so a member with value 2 is sent as "2".
            if (productType != null)
                parameterCollection.Add(new QueryParameter("product_type", ((int)productType).ToString()));

            // Execute the request
            return ApiClient.Get<StockResponse>("inventory/stock", parameterCollection);
        }
    }
}
