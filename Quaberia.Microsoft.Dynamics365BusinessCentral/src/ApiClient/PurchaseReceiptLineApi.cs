/*
 * Gives read-only access to the lines of a purchase receipt. Both methods nest their paths under
 * purchaseReceipts(parentId), so a receipt id is always needed, and neither method creates nor
 * changes lines.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="PurchaseReceiptLine">PurchaseReceiptLine</see> object.
    /// </summary>
    public class PurchaseReceiptLineApi : BaseApi, IGettableChildApi<PurchaseReceiptLine>
    {
        public PurchaseReceiptLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public PurchaseReceiptLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Receipt r and line l give purchaseReceipts(r)/purchaseReceiptLines(l). List drops
            // the line key and returns a ListResponse for receipt r.
            return ApiClient.Get<PurchaseReceiptLine>($"purchaseReceipts({parentId})/purchaseReceiptLines({id})", parameters);
        }

        public ListResponse<PurchaseReceiptLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<PurchaseReceiptLine>>($"purchaseReceipts({parentId})/purchaseReceiptLines", parameters);
        }
    }
}
