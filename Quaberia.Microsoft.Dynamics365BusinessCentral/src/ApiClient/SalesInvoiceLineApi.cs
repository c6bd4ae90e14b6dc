/*
 * Reads, creates and updates the lines of a sales invoice. Every path sits under
 * salesInvoices(parentId), so the invoice id is always required. Get and Update address one line,
 * while List and Create use the line collection.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="SalesInvoiceLine">SalesInvoiceLine</see> object.
    /// </summary>
    public class SalesInvoiceLineApi : BaseApi, IGettableChildApi<SalesInvoiceLine>, ICreateableChildApi<SalesInvoiceLine>, IUpdateableChildApi<SalesInvoiceLine>
    {
        public SalesInvoiceLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public SalesInvoiceLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Invoice i and line l give salesInvoices(i)/salesInvoiceLines(l).
            return ApiClient.Get<SalesInvoiceLine>($"salesInvoices({parentId})/salesInvoiceLines({id})", parameters);
        }

        public ListResponse<SalesInvoiceLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesInvoiceLine>>($"salesInvoices({parentId})/salesInvoiceLines", parameters);
        }

        public SalesInvoiceLine Create(string parentId, SalesInvoiceLine record)
        {
            return ApiClient.Post<SalesInvoiceLine>($"salesInvoices({parentId})/salesInvoiceLines", record);
        }

        public SalesInvoiceLine Update(string parentId, SalesInvoiceLine record)
        {
            // The invoice comes from parentId and the line key from record.Id. The whole record is
            // passed as the body, and the client's Patch result is returned.
            return ApiClient.Patch<SalesInvoiceLine>($"salesInvoices({parentId})/salesInvoiceLines({record.Id})", record);
        }
    }
}
