/*
 * Updates an existing purchase order on the remote purchasing service from a set of update values.
 * Each public overload wraps the credentials and values in a new request body. It then calls the
 * explicit interface member, which passes the request to Channel. The blocking overload returns
 * the PurchaseOrder from the reply body, while the async overload returns the pending response.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        UpdatePurchaseOrderResponse PurchasingApiSoap.UpdatePurchaseOrder(UpdatePurchaseOrderRequest request)
        {
            return Channel.UpdatePurchaseOrder(request);
        }

        /// <summary>
        /// Takes the same PurchaseOrderUpdateValues as AddPurchaseOrder and
        /// AddOrUpdatePurchaseOrder, so only the operation called differs.
        /// </summary>
        public PurchaseOrder UpdatePurchaseOrder(ApiCredentials credentials, PurchaseOrderUpdateValues updateValues)
        {
            UpdatePurchaseOrderRequest request = new UpdatePurchaseOrderRequest();
            request.Body = new UpdatePurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.updateValues = updateValues;
            return ((PurchasingApiSoap)this).UpdatePurchaseOrder(request).Body.UpdatePurchaseOrderResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<UpdatePurchaseOrderResponse> PurchasingApiSoap.UpdatePurchaseOrderAsync(UpdatePurchaseOrderRequest request)
        {
            return Channel.UpdatePurchaseOrderAsync(request);
        }

        public Task<UpdatePurchaseOrderResponse> UpdatePurchaseOrderAsync(ApiCredentials credentials, PurchaseOrderUpdateValues updateValues)
        {
            UpdatePurchaseOrderRequest request = new UpdatePurchaseOrderRequest();
            request.Body = new UpdatePurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.updateValues = updateValues;
            // Faults from the channel surface when the returned Task is awaited, and the order is
            // found in Body.UpdatePurchaseOrderResult.
            return ((PurchasingApiSoap)this).UpdatePurchaseOrderAsync(request);
        }
    }
}
