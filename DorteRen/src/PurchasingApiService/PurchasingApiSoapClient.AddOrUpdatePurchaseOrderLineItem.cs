/*
 * Adds or updates one line item on a purchase order through the remote purchasing service. Both
 * public overloads build a new request whose body carries the credentials, the owning order's id
 * and the line item. They then go through the explicit interface members to Channel. The
 * synchronous path blocks until the reply arrives and returns the PurchaseOrderLineItem from its
 * body, while the asynchronous path returns the pending response.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddOrUpdatePurchaseOrderLineItemResponse PurchasingApiSoap.AddOrUpdatePurchaseOrderLineItem(AddOrUpdatePurchaseOrderLineItemRequest request)
        {
            return Channel.AddOrUpdatePurchaseOrderLineItem(request);
        }

        /// <summary>
        /// No connection state is kept here besides the inherited channel, and the credentials
        /// travel inside every request body.
        /// </summary>
        public PurchaseOrderLineItem AddOrUpdatePurchaseOrderLineItem(ApiCredentials credentials, int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            AddOrUpdatePurchaseOrderLineItemRequest request = new AddOrUpdatePurchaseOrderLineItemRequest();
            request.Body = new AddOrUpdatePurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            // The id is sent exactly as given, and no range or existence check happens on the
            // client side.
            request.Body.purchaseOrderId = purchaseOrderId;
            request.Body.lineItem = lineItem;
            // The blocking call returns only after the reply is received and deserialized. Its
            // result is the item object held in the reply body, not the lineItem argument that was
            // passed in.
            return ((PurchasingApiSoap)this).AddOrUpdatePurchaseOrderLineItem(request).Body.AddOrUpdatePurchaseOrderLineItemResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<AddOrUpdatePurchaseOrderLineItemResponse> PurchasingApiSoap.AddOrUpdatePurchaseOrderLineItemAsync(AddOrUpdatePurchaseOrderLineItemRequest request)
        {
            return Channel.AddOrUpdatePurchaseOrderLineItemAsync(request);
        }

        public Task<AddOrUpdatePurchaseOrderLineItemResponse> AddOrUpdatePurchaseOrderLineItemAsync(ApiCredentials credentials, int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            AddOrUpdatePurchaseOrderLineItemRequest request = new AddOrUpdatePurchaseOrderLineItemRequest();
            request.Body = new AddOrUpdatePurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            request.Body.purchaseOrderId = purchaseOrderId;
            request.Body.lineItem = lineItem;
            // The Task completes with the full AddOrUpdatePurchaseOrderLineItemResponse, whose
            // body holds the item.
            return ((PurchasingApiSoap)this).AddOrUpdatePurchaseOrderLineItemAsync(request);
        }
    }
}
