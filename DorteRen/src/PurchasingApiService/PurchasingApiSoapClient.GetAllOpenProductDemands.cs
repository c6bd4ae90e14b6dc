/*
 * Fetches the open product demands from the remote purchasing service, with a flag that the
 * service receives as part of the request. The public overloads put the credentials and the flag
 * into a fresh request body. They then call the explicit interface member, which sends the request
 * through Channel. The synchronous overload returns the list of ProductDemand from the reply body,
 * and the asynchronous one returns the response Task.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetAllOpenProductDemandsResponse PurchasingApiSoap.GetAllOpenProductDemands(GetAllOpenProductDemandsRequest request)
        {
            return Channel.GetAllOpenProductDemands(request);
        }

        /// <summary>
        /// Takes no filter beyond the flag, and its result list can be fed as references to the
        /// demand-based order creation call.
        /// </summary>
        public List<ProductDemand> GetAllOpenProductDemands(ApiCredentials credentials, bool includeDemandsFullySatisfiedByWarehouseStock)
        {
            GetAllOpenProductDemandsRequest request = new GetAllOpenProductDemandsRequest();
            request.Body = new GetAllOpenProductDemandsRequestBody();
            request.Body.credentials = credentials;
            // The boolean is copied as is, and what it changes in the result is decided by the
            // service.
            request.Body.includeDemandsFullySatisfiedByWarehouseStock = includeDemandsFullySatisfiedByWarehouseStock;
            return ((PurchasingApiSoap)this).GetAllOpenProductDemands(request).Body.GetAllOpenProductDemandsResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetAllOpenProductDemandsResponse> PurchasingApiSoap.GetAllOpenProductDemandsAsync(GetAllOpenProductDemandsRequest request)
        {
            return Channel.GetAllOpenProductDemandsAsync(request);
        }

        public Task<GetAllOpenProductDemandsResponse> GetAllOpenProductDemandsAsync(ApiCredentials credentials, bool includeDemandsFullySatisfiedByWarehouseStock)
        {
            GetAllOpenProductDemandsRequest request = new GetAllOpenProductDemandsRequest();
            request.Body = new GetAllOpenProductDemandsRequestBody();
            request.Body.credentials = credentials;
            request.Body.includeDemandsFullySatisfiedByWarehouseStock = includeDemandsFullySatisfiedByWarehouseStock;
            // Unlike the blocking overload, this returns the response envelope, and the list sits
            // in Body.GetAllOpenProductDemandsResult.
            return ((PurchasingApiSoap)this).GetAllOpenProductDemandsAsync(request);
        }
    }
}
