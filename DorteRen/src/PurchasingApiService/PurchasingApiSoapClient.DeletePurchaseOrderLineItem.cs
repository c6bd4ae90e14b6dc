/*
 * Deletes a purchase order line item by its id through the remote purchasing service. The public
 * overloads build a request body from the credentials and id and pass it through the explicit
 * interface member to Channel. The blocking overload discards the reply, and the asynchronous
 * overload returns the reply Task untouched.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        DeletePurchaseOrderLineItemResponse PurchasingApiSoap.DeletePurchaseOrderLineItem(DeletePurchaseOrderLineItemRequest request)
        {
            return Channel.DeletePurchaseOrderLineItem(request);
        }

        /// <summary>
        /// Only the line item's own id is sent, with no order id, unlike the add and update calls
        /// for line items.
        /// </summary>
        public void DeletePurchaseOrderLineItem(ApiCredentials credentials, int id)
        {
            DeletePurchaseOrderLineItemRequest request = new DeletePurchaseOrderLineItemRequest();
            request.Body = new DeletePurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            ((PurchasingApiSoap)this).DeletePurchaseOrderLineItem(request);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<DeletePurchaseOrderLineItemResponse> PurchasingApiSoap.DeletePurchaseOrderLineItemAsync(DeletePurchaseOrderLineItemRequest request)
        {
            return Channel.DeletePurchaseOrderLineItemAsync(request);
        }

        public Task<DeletePurchaseOrderLineItemResponse> DeletePurchaseOrderLineItemAsync(ApiCredentials credentials, int id)
        {
            DeletePurchaseOrderLineItemRequest request = new DeletePurchaseOrderLineItemRequest();
            request.Body = new DeletePurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            // Exceptions from the channel reach the caller through the returned Task rather than
            // being thrown here.
            return ((PurchasingApiSoap)this).DeletePurchaseOrderLineItemAsync(request);
        }
    }
}
