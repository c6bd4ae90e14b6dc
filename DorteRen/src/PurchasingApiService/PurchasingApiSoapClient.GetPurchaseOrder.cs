/*
 * Retrieves one purchase order by id from the remote purchasing service. The public overloads fill
 * a new request body with credentials and id, then go through the explicit interface member to
 * Channel. The blocking call returns the PurchaseOrder from the reply body, and the async call
 * returns the response Task.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPurchaseOrderResponse PurchasingApiSoap.GetPurchaseOrder(GetPurchaseOrderRequest request)
        {
            return Channel.GetPurchaseOrder(request);
        }

        public PurchaseOrder GetPurchaseOrder(ApiCredentials credentials, int id)
        {
            GetPurchaseOrderRequest request = new GetPurchaseOrderRequest();
            request.Body = new GetPurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            // The returned object is whatever the reply body holds for GetPurchaseOrderResult.
            return ((PurchasingApiSoap)this).GetPurchaseOrder(request).Body.GetPurchaseOrderResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetPurchaseOrderResponse> PurchasingApiSoap.GetPurchaseOrderAsync(GetPurchaseOrderRequest request)
        {
            return Channel.GetPurchaseOrderAsync(request);
        }

        public Task<GetPurchaseOrderResponse> GetPurchaseOrderAsync(ApiCredentials credentials, int id)
        {
            GetPurchaseOrderRequest request = new GetPurchaseOrderRequest();
            request.Body = new GetPurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            // The Task completes with the response, and its body carries the order.
            return ((PurchasingApiSoap)this).GetPurchaseOrderAsync(request);
        }
    }
}
