/*
 * Deletes a purchase order by id on the remote purchasing service. The public overloads wrap
 * credentials and id in a new request body and call the explicit interface member that forwards it
 * to Channel. The blocking overload ignores the reply, while the async overload returns the
 * response Task.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        DeletePurchaseOrderResponse PurchasingApiSoap.DeletePurchaseOrder(DeletePurchaseOrderRequest request)
        {
            return Channel.DeletePurchaseOrder(request);
        }

        /// <summary>
        /// Returns nothing: a failed delete surfaces only as an exception from the channel.
        /// </summary>
        public void DeletePurchaseOrder(ApiCredentials credentials, int id)
        {
            DeletePurchaseOrderRequest request = new DeletePurchaseOrderRequest();
            request.Body = new DeletePurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            ((PurchasingApiSoap)this).DeletePurchaseOrder(request);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<DeletePurchaseOrderResponse> PurchasingApiSoap.DeletePurchaseOrderAsync(DeletePurchaseOrderRequest request)
        {
            return Channel.DeletePurchaseOrderAsync(request);
        }

        public Task<DeletePurchaseOrderResponse> DeletePurchaseOrderAsync(ApiCredentials credentials, int id)
        {
            DeletePurchaseOrderRequest request = new DeletePurchaseOrderRequest();
            request.Body = new DeletePurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            // Awaiting the Task is the only way to observe the outcome of the asynchronous delete.
            return ((PurchasingApiSoap)this).DeletePurchaseOrderAsync(request);
        }
    }
}
