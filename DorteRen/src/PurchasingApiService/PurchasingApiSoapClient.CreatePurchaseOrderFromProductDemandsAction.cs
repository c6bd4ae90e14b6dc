/*
 * Asks the remote purchasing service to create one purchase order from a list of product demand
 * references and a vendor company id. The public overloads copy these arguments into a newly built
 * request body. They then call the explicit interface members, whose only work is to pass the
 * request to Channel. The blocking overload unwraps the resulting PurchaseOrder, while the Task
 * overload leaves the response envelope to the caller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DorteRen.PurchasingApiService
{
    public partial class PurchasingApiSoapClient
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        CreatePurchaseOrderFromProductDemandsActionResponse PurchasingApiSoap.CreatePurchaseOrderFromProductDemandsAction(CreatePurchaseOrderFromProductDemandsActionRequest request)
        {
            return Channel.CreatePurchaseOrderFromProductDemandsAction(request);
        }

        /// <summary>
        /// Returns the single PurchaseOrder that the reply body carries for all of the given
        /// demands.
        /// </summary>
        public PurchaseOrder CreatePurchaseOrderFromProductDemandsAction(ApiCredentials credentials, List<ProductDemandReference> demands, string vendorCompanyId)
        {
            CreatePurchaseOrderFromProductDemandsActionRequest request = new CreatePurchaseOrderFromProductDemandsActionRequest();
            request.Body = new CreatePurchaseOrderFromProductDemandsActionRequestBody();
            request.Body.credentials = credentials;
            // The list reference is stored as is, with no copy and no check for null, empty or
            // duplicate entries. The channel serializes it when the call is sent.
            request.Body.demands = demands;
            // The vendor id is a plain string and is forwarded without validation.
            request.Body.vendorCompanyId = vendorCompanyId;
            return ((PurchasingApiSoap)this).CreatePurchaseOrderFromProductDemandsAction(request).Body.CreatePurchaseOrderFromProductDemandsActionResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<CreatePurchaseOrderFromProductDemandsActionResponse> PurchasingApiSoap.CreatePurchaseOrderFromProductDemandsActionAsync(CreatePurchaseOrderFromProductDemandsActionRequest request)
        {
            return Channel.CreatePurchaseOrderFromProductDemandsActionAsync(request);
        }

        public Task<CreatePurchaseOrderFromProductDemandsActionResponse> CreatePurchaseOrderFromProductDemandsActionAsync(ApiCredentials credentials, List<ProductDemandReference> demands, string vendorCompanyId)
        {
            CreatePurchaseOrderFromProductDemandsActionRequest request = new CreatePurchaseOrderFromProductDemandsActionRequest();
            request.Body = new CreatePurchaseOrderFromProductDemandsActionRequestBody();
            request.Body.credentials = credentials;
            request.Body.demands = demands;
            request.Body.vendorCompanyId = vendorCompanyId;
            // The Task completes with the response, and its body holds
            // CreatePurchaseOrderFromProductDemandsActionResult.
            return ((PurchasingApiSoap)this).CreatePurchaseOrderFromProductDemandsActionAsync(request);
        }
    }
}
