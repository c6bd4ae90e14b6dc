using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class PurchaseInvoiceApi : BaseApi, IGettableApi<PurchaseInvoice>, ICreateableApi<PurchaseInvoice>, IUpdateableApi<PurchaseInvoice>
    {
        /// <summary>
        /// Purchase invoices also support posting, through the bound action on each invoice.
        /// </summary>
        public PurchaseInvoiceApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        /// <summary>
        /// Gets an purchaseInvoice by id
        /// </summary>
        /// <remarks>Returns an purchaseInvoice by Id</remarks>
        /// <exception cref="">Thrown when fails to make API call</exception>
        /// <param name="id">The purchaseInvoice id</param>
        /// <returns>PurchaseInvoice</returns>
        public PurchaseInvoice Get(string id, ODataParameters parameters = null)
        {
            // The id is inserted into the key segment unescaped.
            return ApiClient.Get<PurchaseInvoice>("purchaseInvoices(" + id + ")", parameters);
        }

        /// <summary>
        /// Returns all purchaseInvoices
        /// </summary>
        /// <exception cref="">Thrown when fails to make API call (NotFound)</exception>
        /// <returns>PurchaseInvoice</returns>
        public ListResponse<PurchaseInvoice> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<PurchaseInvoice>>("purchaseInvoices", parameters);
        }

        public PurchaseInvoice Create(PurchaseInvoice record)
        {
            // The returned invoice is the server copy, with the caller's ExternalId copied back
            // on.
            return ApiClient.Post<PurchaseInvoice>("purchaseInvoices", record);
        }

        public PurchaseInvoice Update(PurchaseInvoice record)
        {
            // Id is used for the path before Patch clears it; any ETag goes into If-Match.
            return ApiClient.Patch<PurchaseInvoice>("purchaseInvoices(" + record.Id + ")", record);
        }

        /// <summary>
        /// Posting is a separate action call; it returns nothing, and an error status throws.
        /// </summary>
        public void Post(string id)
        {
            ApiClient.PerformAction("purchaseInvoices(" + id + ")/Microsoft.NAV.post");
        }

    }
}
