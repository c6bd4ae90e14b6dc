/*
 * Sends a combined add-or-update of a purchase order to the remote purchasing service over the WCF
 * channel that ClientBase supplies. Each public overload puts the credentials and update values
 * into a fresh request body. It then calls the matching explicit interface member, which hands the
 * request to Channel unchanged. The blocking form returns just the PurchaseOrder taken from the
 * reply, while the Task form returns the whole response envelope.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        /// <summary>
        /// Marked Advanced so editors may hide this envelope-level member from completion lists. It
        /// is still the only route from this class to Channel for this operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddOrUpdatePurchaseOrderResponse PurchasingApiSoap.AddOrUpdatePurchaseOrder(AddOrUpdatePurchaseOrderRequest request)
        {
            return Channel.AddOrUpdatePurchaseOrder(request);
        }

        public PurchaseOrder AddOrUpdatePurchaseOrder(ApiCredentials credentials, PurchaseOrderUpdateValues updateValues)
        {
            AddOrUpdatePurchaseOrderRequest request = new AddOrUpdatePurchaseOrderRequest();
            request.Body = new AddOrUpdatePurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.updateValues = updateValues;
            // The cast is needed because the interface member is implemented explicitly and cannot
            // be reached through this alone. Faults thrown by the channel reach the caller, since
            // nothing here catches them.
            return ((PurchasingApiSoap)this).AddOrUpdatePurchaseOrder(request).Body.AddOrUpdatePurchaseOrderResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<AddOrUpdatePurchaseOrderResponse> PurchasingApiSoap.AddOrUpdatePurchaseOrderAsync(AddOrUpdatePurchaseOrderRequest request)
        {
            return Channel.AddOrUpdatePurchaseOrderAsync(request);
        }

        public Task<AddOrUpdatePurchaseOrderResponse> AddOrUpdatePurchaseOrderAsync(ApiCredentials credentials, PurchaseOrderUpdateValues updateValues)
        {
            AddOrUpdatePurchaseOrderRequest request = new AddOrUpdatePurchaseOrderRequest();
            request.Body = new AddOrUpdatePurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.updateValues = updateValues;
            // This overload does not unwrap the reply, so awaiting callers read
            // Body.AddOrUpdatePurchaseOrderResult themselves.
            return ((PurchasingApiSoap)this).AddOrUpdatePurchaseOrderAsync(request);
        }
    }
}
