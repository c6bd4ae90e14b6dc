/*
 * Provides get, list, create and update for the salesOrders entity set by turning each call into a
 * relative path on the shared client. It also adds one bound action, shipAndInvoice. The id text
 * is placed inside the parentheses unchanged, so "abc" becomes "salesOrders(abc)".
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesOrderApi : BaseApi, IGettableApi<SalesOrder>, ICreateableApi<SalesOrder>, IUpdateableApi<SalesOrder>
    {
        public SalesOrderApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public SalesOrder Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesOrder>("salesOrders(" + id + ")", parameters);
        }

        public ListResponse<SalesOrder> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesOrder>>("salesOrders", parameters);
        }

        public SalesOrder Create(SalesOrder record)
        {
            return ApiClient.Post<SalesOrder>("salesOrders", record);
        }

        /// <summary>
        /// The order to change is located by record.Id, and the same object is sent as the PATCH
        /// body.
        /// </summary>
        public SalesOrder Update(SalesOrder record)
        {
            return ApiClient.Patch<SalesOrder>("salesOrders(" + record.Id + ")", record);
        }

        /// <summary>
        /// Sends "salesOrders(id)/Microsoft.NAV.shipAndInvoice" through PerformAction and returns
        /// nothing to the caller.
        /// </summary>
        public void ShipAndInvoice(string id)
        {
            ApiClient.PerformAction("salesOrders(" + id + ")/Microsoft.NAV.shipAndInvoice");
        }
    }
}
