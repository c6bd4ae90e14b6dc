/*
 * Creates a purchase order on the remote purchasing service from a set of update values. A public
 * overload fills a new request body with credentials and values and then calls the explicit
 * interface member that forwards it to Channel. The blocking overload returns the PurchaseOrder
 * from the reply body, and the async overload returns the unopened response.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        AddPurchaseOrderResponse PurchasingApiSoap.AddPurchaseOrder(AddPurchaseOrderRequest request)
        {
            return Channel.AddPurchaseOrder(request);
        }

        public PurchaseOrder AddPurchaseOrder(ApiCredentials credentials, PurchaseOrderUpdateValues updateValues)
        {
            AddPurchaseOrderRequest request = new AddPurchaseOrderRequest();
            request.Body = new AddPurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.updateValues = updateValues;
            // The reply envelope is dropped once AddPurchaseOrderResult has been read from its
            // body.
            return ((PurchasingApiSoap)this).AddPurchaseOrder(request).Body.AddPurchaseOrderResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<AddPurchaseOrderResponse> PurchasingApiSoap.AddPurchaseOrderAsync(AddPurchaseOrderRequest request)
        {
            return Channel.AddPurchaseOrderAsync(request);
        }

        public Task<AddPurchaseOrderResponse> AddPurchaseOrderAsync(ApiCredentials credentials, PurchaseOrderUpdateValues updateValues)
        {
            AddPurchaseOrderRequest request = new AddPurchaseOrderRequest();
            request.Body = new AddPurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.updateValues = updateValues;
            // The request is built before the Task exists, so a fault appears only when the Task
            // is awaited.
            return ((PurchasingApiSoap)this).AddPurchaseOrderAsync(request);
        }
    }
}
