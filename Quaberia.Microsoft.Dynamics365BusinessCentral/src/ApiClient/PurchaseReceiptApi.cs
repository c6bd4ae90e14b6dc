/*
 * Gives read-only access to purchase receipts. It offers Get and List only, with no create or
 * update, and both pass purchaseReceipts paths and the optional query parameters to the shared
 * client.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="PurchaseReceipt">PurchaseReceipt</see> object.
    /// </summary>
    public class PurchaseReceiptApi : BaseApi, IGettableApi<PurchaseReceipt>
    {
        public PurchaseReceiptApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public PurchaseReceipt Get(string id, ODataParameters parameters = null)
        {
            // Receipt id r gives purchaseReceipts(r). List instead returns a ListResponse wrapper
            // for the whole collection.
            return ApiClient.Get<PurchaseReceipt>($"purchaseReceipts({id})", parameters);
        }

        public ListResponse<PurchaseReceipt> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<PurchaseReceipt>>($"purchaseReceipts", parameters);
        }
    }
}
