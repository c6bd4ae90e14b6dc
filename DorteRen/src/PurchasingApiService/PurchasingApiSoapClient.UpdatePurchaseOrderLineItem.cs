/*
 * Updates a line item on a purchase order through the remote purchasing service. Both public
 * overloads place the credentials, the order id and the item into a freshly created request body.
 * They then route it through the explicit interface member, which calls Channel. The synchronous
 * overload blocks and returns the item from the reply body, while the asynchronous overload
 * returns the response Task.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        UpdatePurchaseOrderLineItemResponse PurchasingApiSoap.UpdatePurchaseOrderLineItem(UpdatePurchaseOrderLineItemRequest request)
        {
            return Channel.UpdatePurchaseOrderLineItem(request);
        }

        /// <summary>
        /// Uses the same arguments as AddPurchaseOrderLineItem and
        /// AddOrUpdatePurchaseOrderLineItem, so the operation name alone chooses the behavior on
        /// the service side.
        /// </summary>
        public PurchaseOrderLineItem UpdatePurchaseOrderLineItem(ApiCredentials credentials, int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            UpdatePurchaseOrderLineItemRequest request = new UpdatePurchaseOrderLineItemRequest();
            request.Body = new UpdatePurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            request.Body.purchaseOrderId = purchaseOrderId;
            // The item object is passed by reference and serialized only when the channel sends
            // the request.
            request.Body.lineItem = lineItem;
            return ((PurchasingApiSoap)this).UpdatePurchaseOrderLineItem(request).Body.UpdatePurchaseOrderLineItemResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<UpdatePurchaseOrderLineItemResponse> PurchasingApiSoap.UpdatePurchaseOrderLineItemAsync(UpdatePurchaseOrderLineItemRequest request)
        {
            return Channel.UpdatePurchaseOrderLineItemAsync(request);
        }

        public Task<UpdatePurchaseOrderLineItemResponse> UpdatePurchaseOrderLineItemAsync(ApiCredentials credentials, int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            UpdatePurchaseOrderLineItemRequest request = new UpdatePurchaseOrderLineItemRequest();
            request.Body = new UpdatePurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            request.Body.purchaseOrderId = purchaseOrderId;
            request.Body.lineItem = lineItem;
            // The item is returned inside the response as Body.UpdatePurchaseOrderLineItemResult,
            // not unwrapped.
            return ((PurchasingApiSoap)this).UpdatePurchaseOrderLineItemAsync(request);
        }
    }
}
