/*
 * Wraps the centers listing: an optional flag becomes a query parameter, and the call goes through
 * the shared client's Get.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.SAAS.Zenoti.Model;

namespace Quaberia.SAAS.Zenoti.Api
{
    public class CentersApi : BaseApi
    {
        /// <inheritdoc />
        public CentersApi(ZenotiApiClient apiClient) : base(apiClient) { }

        public CentersResponse GetCenters(bool? catalogEnabled = null)
        {
            var parameterCollection = new List<Parameter>();

            // When the flag is null, catalog_enabled is left out of the query entirely instead of
            // being sent as false.
            if (catalogEnabled.HasValue)
                parameterCollection.Add(new QueryParameter("catalog_enabled", catalogEnabled.Value ? "true" : "false"));

            return ApiClient.Get<CentersResponse>("centers", parameterCollection);
        }
    }
}
