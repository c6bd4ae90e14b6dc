/*
 * Searches purchase orders on the remote purchasing service with query options sent as raw values.
 * Each public overload copies the credentials, condition string, ordering, paging numbers and
 * field list into a new request body. It then calls the explicit interface member that passes the
 * request to Channel. The blocking overload returns the list of PurchaseOrderFindResult from the
 * reply, and the Task overload returns the response envelope.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        FindPurchaseOrdersResponse PurchasingApiSoap.FindPurchaseOrders(FindPurchaseOrdersRequest request)
        {
            return Channel.FindPurchaseOrders(request);
        }

        /// <summary>
        /// Neither conditions nor orderBy is parsed or checked here. Both strings reach the service
        /// exactly as written.
        /// </summary>
        public List<PurchaseOrderFindResult> FindPurchaseOrders(ApiCredentials credentials, string conditions, string orderBy, int? limit, int? skip, ArrayOfString returnFields)
        {
            FindPurchaseOrdersRequest request = new FindPurchaseOrdersRequest();
            request.Body = new FindPurchaseOrdersRequestBody();
            request.Body.credentials = credentials;
            request.Body.conditions = conditions;
            request.Body.orderBy = orderBy;
            // limit and skip are nullable, and a null is forwarded unchanged rather than replaced
            // with a default. For example, skip 20 with limit 10 sends both numbers as given, and
            // any paging is applied by the service.
            request.Body.limit = limit;
            request.Body.skip = skip;
            request.Body.returnFields = returnFields;
            // The list object comes straight from the reply body.
            return ((PurchasingApiSoap)this).FindPurchaseOrders(request).Body.FindPurchaseOrdersResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<FindPurchaseOrdersResponse> PurchasingApiSoap.FindPurchaseOrdersAsync(FindPurchaseOrdersRequest request)
        {
            return Channel.FindPurchaseOrdersAsync(request);
        }

        public Task<FindPurchaseOrdersResponse> FindPurchaseOrdersAsync(ApiCredentials credentials, string conditions, string orderBy, int? limit, int? skip, ArrayOfString returnFields)
        {
            FindPurchaseOrdersRequest request = new FindPurchaseOrdersRequest();
            request.Body = new FindPurchaseOrdersRequestBody();
            request.Body.credentials = credentials;
            request.Body.conditions = conditions;
            request.Body.orderBy = orderBy;
            request.Body.limit = limit;
            request.Body.skip = skip;
            request.Body.returnFields = returnFields;
            // Callers awaiting this read Body.FindPurchaseOrdersResult to get the list.
            return ((PurchasingApiSoap)this).FindPurchaseOrdersAsync(request);
        }
    }
}
