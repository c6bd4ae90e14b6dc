/*
 * Reads, creates and updates the lines of a purchase order. All four paths are nested under
 * purchaseOrders(parentId), so the order id is always required. Get and Update add a line key, and
 * List and Create target the line collection of that order.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="PurchaseOrderLine">PurchaseOrderLine</see> object.
    /// </summary>
    public class PurchaseOrderLineApi : BaseApi, IGettableChildApi<PurchaseOrderLine>, ICreateableChildApi<PurchaseOrderLine>, IUpdateableChildApi<PurchaseOrderLine>
    {
        public PurchaseOrderLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public PurchaseOrderLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Order o and line l give purchaseOrders(o)/purchaseOrderLines(l).
            return ApiClient.Get<PurchaseOrderLine>($"purchaseOrders({parentId})/purchaseOrderLines({id})", parameters);
        }

        public ListResponse<PurchaseOrderLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<PurchaseOrderLine>>($"purchaseOrders({parentId})/purchaseOrderLines", parameters);
        }

        public PurchaseOrderLine Create(string parentId, PurchaseOrderLine record)
        {
            return ApiClient.Post<PurchaseOrderLine>($"purchaseOrders({parentId})/purchaseOrderLines", record);
        }

        public PurchaseOrderLine Update(string parentId, PurchaseOrderLine record)
        {
            // The order comes from parentId and the line key from record.Id. The record is passed
            // as the body, and the client's Patch result is returned.
            return ApiClient.Patch<PurchaseOrderLine>($"purchaseOrders({parentId})/purchaseOrderLines({record.Id})", record);
        }
    }
}
