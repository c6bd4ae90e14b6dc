/*
 * Reads shipment lines nested under a parent shipment, and offers no create or update. Paths are
 * "salesShipments(parentId)/salesShipmentLines", with "(id)" added for a single line.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesShipmentLineApi : BaseApi, IGettableChildApi<SalesShipmentLine>
    {
        public SalesShipmentLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }    

        public SalesShipmentLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesShipmentLine>("salesShipments(" + parentId + ")/salesShipmentLines(" + id + ")", parameters);
        }

        /// <summary>
        /// Returns only the lines of the one shipment named by parentId, with any OData options
        /// forwarded to the client.
        /// </summary>
        public ListResponse<SalesShipmentLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesShipmentLine>>("salesShipments(" + parentId + ")/salesShipmentLines", parameters);
        }
    }
}
