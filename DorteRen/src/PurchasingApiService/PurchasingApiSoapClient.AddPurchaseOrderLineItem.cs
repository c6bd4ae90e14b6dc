/*
 * Adds a line item to an existing purchase order through the remote purchasing service. Each
 * public overload places credentials, the order id and the item into a new request body. It then
 * routes that request through the explicit interface member, which calls Channel directly. The
 * synchronous overload returns the item from the reply, and the asynchronous one returns the
 * response Task unchanged.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddPurchaseOrderLineItemResponse PurchasingApiSoap.AddPurchaseOrderLineItem(AddPurchaseOrderLineItemRequest request)
        {
            return Channel.AddPurchaseOrderLineItem(request);
        }

        public PurchaseOrderLineItem AddPurchaseOrderLineItem(ApiCredentials credentials, int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            AddPurchaseOrderLineItemRequest request = new AddPurchaseOrderLineItemRequest();
            request.Body = new AddPurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            // The order the item is attached to is chosen by this id alone, and the client passes
            // it through as is.
            request.Body.purchaseOrderId = purchaseOrderId;
            request.Body.lineItem = lineItem;
            // The value comes from the reply body, so any fields the service fills in appear on
            // this object rather than on lineItem.
            return ((PurchasingApiSoap)this).AddPurchaseOrderLineItem(request).Body.AddPurchaseOrderLineItemResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<AddPurchaseOrderLineItemResponse> PurchasingApiSoap.AddPurchaseOrderLineItemAsync(AddPurchaseOrderLineItemRequest request)
        {
            return Channel.AddPurchaseOrderLineItemAsync(request);
        }

        public Task<AddPurchaseOrderLineItemResponse> AddPurchaseOrderLineItemAsync(ApiCredentials credentials, int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            AddPurchaseOrderLineItemRequest request = new AddPurchaseOrderLineItemRequest();
            request.Body = new AddPurchaseOrderLineItemRequestBody();
            request.Body.credentials = credentials;
            request.Body.purchaseOrderId = purchaseOrderId;
            request.Body.lineItem = lineItem;
            // Callers awaiting this must read Body.AddPurchaseOrderLineItemResult to get the item.
            return ((PurchasingApiSoap)this).AddPurchaseOrderLineItemAsync(request);
        }
    }
}
