/*
 * Reads, creates and updates sales credit memo lines as children of a credit memo. Each method
 * builds a path under salesCreditMemos(parentId) and hands it to the shared client's Get, Post or
 * Patch. Only Get and Update add a line key.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="SalesCreditMemoLine">SalesCreditMemoLine</see> object.
    /// </summary>
    public class SalesCreditMemoLineApi : BaseApi, IGettableChildApi<SalesCreditMemoLine>, ICreateableChildApi<SalesCreditMemoLine>, IUpdateableChildApi<SalesCreditMemoLine>
    {
        public SalesCreditMemoLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public SalesCreditMemoLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Memo m and line l give salesCreditMemos(m)/salesCreditMemoLines(l). The optional
            // parameters are passed through unchanged.
            return ApiClient.Get<SalesCreditMemoLine>($"salesCreditMemos({parentId})/salesCreditMemoLines({id})", parameters);
        }

        public ListResponse<SalesCreditMemoLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesCreditMemoLine>>($"salesCreditMemos({parentId})/salesCreditMemoLines", parameters);
        }

        public SalesCreditMemoLine Create(string parentId, SalesCreditMemoLine record)
        {
            // Posts the record to the line collection of memo parentId and returns the client's
            // result.
            return ApiClient.Post<SalesCreditMemoLine>($"salesCreditMemos({parentId})/salesCreditMemoLines", record);
        }

        public SalesCreditMemoLine Update(string parentId, SalesCreditMemoLine record)
        {
            // The memo comes from parentId and the line key from record.Id, so both values must be
            // set.
            return ApiClient.Patch<SalesCreditMemoLine>($"salesCreditMemos({parentId})/salesCreditMemoLines({record.Id})", record);
        }
    }
}
