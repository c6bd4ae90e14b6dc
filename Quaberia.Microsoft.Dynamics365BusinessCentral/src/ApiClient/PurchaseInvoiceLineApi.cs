/*
 * Reads, creates and updates purchase invoice lines as children of a purchase invoice. Each method
 * builds a path under purchaseInvoices(parentId) and passes it to the shared client. Get and
 * Update add the line key, while List and Create use the line collection.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="PurchaseInvoiceLine">PurchaseInvoiceLine</see> object.
    /// </summary>
    public class PurchaseInvoiceLineApi : BaseApi, IGettableChildApi<PurchaseInvoiceLine>, ICreateableChildApi<PurchaseInvoiceLine>, IUpdateableChildApi<PurchaseInvoiceLine>
    {
        public PurchaseInvoiceLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public PurchaseInvoiceLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Invoice i and line l give purchaseInvoices(i)/purchaseInvoiceLines(l). The optional
            // parameters are passed along with the request unchanged.
            return ApiClient.Get<PurchaseInvoiceLine>($"purchaseInvoices({parentId})/purchaseInvoiceLines({id})", parameters);
        }

        public ListResponse<PurchaseInvoiceLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<PurchaseInvoiceLine>>($"purchaseInvoices({parentId})/purchaseInvoiceLines", parameters);
        }

        public PurchaseInvoiceLine Create(string parentId, PurchaseInvoiceLine record)
        {
            // Posts to the line collection of invoice parentId and returns the PurchaseInvoiceLine
            // result of the client's Post.
            return ApiClient.Post<PurchaseInvoiceLine>($"purchaseInvoices({parentId})/purchaseInvoiceLines", record);
        }

        public PurchaseInvoiceLine Update(string parentId, PurchaseInvoiceLine record)
        {
            // The line key is taken from record.Id, while the invoice comes from parentId.
            return ApiClient.Patch<PurchaseInvoiceLine>($"purchaseInvoices({parentId})/purchaseInvoiceLines({record.Id})", record);
        }
    }
}
