/*
 * Gives read-only access to the salesShipments entity set. It implements only the get interface,
 * so there are no create, update or action calls. Get puts the id in parentheses and List targets
 * the whole set.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesShipmentApi : BaseApi, IGettableApi<SalesShipment>
    {
        public SalesShipmentApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public SalesShipment Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesShipment>("salesShipments(" + id + ")", parameters);
        }

        /// <summary>
        /// The optional ODataParameters are passed through unchanged for filtering or paging.
        /// </summary>
        public ListResponse<SalesShipment> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesShipment>>("salesShipments", parameters);
        }
    }
}
