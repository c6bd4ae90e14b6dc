/*
 * Lists stores, optionally filtered, and fetches one store by id through the shared ApiClient,
 * each as a GET whose JSON is deserialized into Store objects.
 */
using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using System.Web;
using RestSharp;

namespace Quaberia.SAAS.ShipStation.Api
{
    public class StoresApi : BaseApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StoresApi"/> class
        /// using ApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        internal StoresApi(ApiClient apiClient)
            : base(apiClient) { }

        public List<Store> ListStores(bool? showInactive = null, int? marketplaceId = null)
        {
            // Starts empty, so with no arguments the request carries no query parameters;
            // showInactive is sent as True or False.
            var queryParams = new Dictionary<string, string>();

            if (showInactive.HasValue)
            {
                queryParams.Add("showInactive", showInactive.ToString());
            }
            if (marketplaceId.HasValue)
            {
                queryParams.Add("marketplaceId", marketplaceId.ToString());
            }
            return this.Client.CallApi<List<Store>>("stores", Method.Get, queryParams);
        }

        public Store GetStore(int id)
        {
            // The id goes into the path, e.g. 7 gives stores/7.
            var path = $"stores/{id}";
            return this.Client.CallApi<Store>(path, Method.Get);
        }
    }
}
