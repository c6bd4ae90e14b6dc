/*
 * Covers purchase orders. Besides Get, List, Create and Update on purchaseOrders, it triggers the
 * order's receive-and-invoice action. The record calls return a PurchaseOrder or a list from the
 * shared client, while the action call returns nothing.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="PurchaseOrder">PurchaseOrder</see> object.
    /// </summary>
    public class PurchaseOrderApi : BaseApi, IGettableApi<PurchaseOrder>, ICreateableApi<PurchaseOrder>, IUpdateableApi<PurchaseOrder>
    {
        public PurchaseOrderApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public PurchaseOrder Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<PurchaseOrder>($"purchaseOrders({id})", parameters);
        }

        public ListResponse<PurchaseOrder> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<PurchaseOrder>>($"purchaseOrders", parameters);
        }

        public PurchaseOrder Create(PurchaseOrder record)
        {
            return ApiClient.Post<PurchaseOrder>($"purchaseOrders", record);
        }

        public PurchaseOrder Update(PurchaseOrder record)
        {
            return ApiClient.Patch<PurchaseOrder>($"purchaseOrders({record.Id})", record);
        }

        public void ReceiveAndInvoice(string id)
        {
            // Adds the bound action name to the order path, so id o gives
            // purchaseOrders(o)/Microsoft.NAV.receiveAndInvoice. No record or parameters are sent,
            // and the method returns no result to the caller.
            ApiClient.PerformAction($"purchaseOrders({id})/Microsoft.NAV.receiveAndInvoice");
        }
    }
}
