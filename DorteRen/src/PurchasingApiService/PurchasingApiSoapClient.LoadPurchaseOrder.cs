/*
 * Retrieves a purchase order by id from the remote purchasing service through the
 * LoadPurchaseOrder operation. The public overloads build a request body with the credentials and
 * id and route it through the explicit interface member to Channel. The blocking overload returns
 * the PurchaseOrder from the reply, and the Task overload returns the response envelope.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        LoadPurchaseOrderResponse PurchasingApiSoap.LoadPurchaseOrder(LoadPurchaseOrderRequest request)
        {
            return Channel.LoadPurchaseOrder(request);
        }

        /// <summary>
        /// Uses the same arguments and return type as GetPurchaseOrder, but calls a separate
        /// service operation.
        /// </summary>
        public PurchaseOrder LoadPurchaseOrder(ApiCredentials credentials, int id)
        {
            LoadPurchaseOrderRequest request = new LoadPurchaseOrderRequest();
            request.Body = new LoadPurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            return ((PurchasingApiSoap)this).LoadPurchaseOrder(request).Body.LoadPurchaseOrderResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<LoadPurchaseOrderResponse> PurchasingApiSoap.LoadPurchaseOrderAsync(LoadPurchaseOrderRequest request)
        {
            return Channel.LoadPurchaseOrderAsync(request);
        }

        public Task<LoadPurchaseOrderResponse> LoadPurchaseOrderAsync(ApiCredentials credentials, int id)
        {
            LoadPurchaseOrderRequest request = new LoadPurchaseOrderRequest();
            request.Body = new LoadPurchaseOrderRequestBody();
            request.Body.credentials = credentials;
            request.Body.id = id;
            // Awaiting callers read Body.LoadPurchaseOrderResult from the completed response.
            return ((PurchasingApiSoap)this).LoadPurchaseOrderAsync(request);
        }
    }
}
