/*
 * Exposes the salesCreditMemos entity set through the shared Dynamics365BusinessCentralClient that
 * BaseApi holds. Each method only builds a relative path string and passes it, along with any
 * OData options or record body, to that client's Get, Post, Patch or PerformAction. Single-record
 * paths wrap the id in parentheses, so id "abc" yields "salesCreditMemos(abc)".
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesCreditMemoApi : BaseApi, IGettableApi<SalesCreditMemo>, ICreateableApi<SalesCreditMemo>, IUpdateableApi<SalesCreditMemo>
    {
        public SalesCreditMemoApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public SalesCreditMemo Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesCreditMemo>("salesCreditMemos(" + id + ")", parameters);
        }

        public ListResponse<SalesCreditMemo> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesCreditMemo>>("salesCreditMemos", parameters);
        }

        public SalesCreditMemo Create(SalesCreditMemo record)
        {
            return ApiClient.Post<SalesCreditMemo>("salesCreditMemos", record);
        }

        public SalesCreditMemo Update(SalesCreditMemo record)
        {
            // The key comes from the record's own Id. A null Id concatenates as an empty string,
            // giving "salesCreditMemos()".
            return ApiClient.Patch<SalesCreditMemo>("salesCreditMemos(" + record.Id + ")", record);
        }

        /// <summary>
        /// Post, Send and PostAndSend append a bound-action segment to the keyed path, for example
        /// "salesCreditMemos(abc)/Microsoft.NAV.post". They return nothing, so any outcome surfaces
        /// only through PerformAction.
        /// </summary>
        public void Post(string id)
        {
            ApiClient.PerformAction("salesCreditMemos(" + id + ")/Microsoft.NAV.post");
        }

        public void Send(string id)
        {
            ApiClient.PerformAction("salesCreditMemos(" + id + ")/Microsoft.NAV.send");
        }

        public void PostAndSend(string id)
        {
            ApiClient.PerformAction("salesCreditMemos(" + id + ")/Microsoft.NAV.postAndSend");
        }
    }
}
