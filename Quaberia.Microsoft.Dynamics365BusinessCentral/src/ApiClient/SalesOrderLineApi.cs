/*
 * Reads, creates and updates the lines of a sales order. Each path is nested under
 * salesOrders(parentId) and passed to the shared client's Get, Post or Patch. Get and Update add
 * the line key.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="SalesOrderLine">SalesOrderLine</see> object.
    /// </summary>
    public class SalesOrderLineApi : BaseApi, IGettableChildApi<SalesOrderLine>, ICreateableChildApi<SalesOrderLine>, IUpdateableChildApi<SalesOrderLine>
    {
        public SalesOrderLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public SalesOrderLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Order o and line l give salesOrders(o)/salesOrderLines(l). The parameters are passed
            // through unchanged.
            return ApiClient.Get<SalesOrderLine>($"salesOrders({parentId})/salesOrderLines({id})", parameters);
        }

        public ListResponse<SalesOrderLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesOrderLine>>($"salesOrders({parentId})/salesOrderLines", parameters);
        }

        public SalesOrderLine Create(string parentId, SalesOrderLine record)
        {
            return ApiClient.Post<SalesOrderLine>($"salesOrders({parentId})/salesOrderLines", record);
        }

        public SalesOrderLine Update(string parentId, SalesOrderLine record)
        {
            // The order comes from parentId and the line key from record.Id. The record is sent as
            // the body, and the client's Patch result is returned.
            return ApiClient.Patch<SalesOrderLine>($"salesOrders({parentId})/salesOrderLines({record.Id})", record);
        }
    }
}
