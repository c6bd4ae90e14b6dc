/*
 * Routes reads, creates and updates for the salesQuotes entity set through the shared client. A
 * single bound action, send, is also available. Every keyed path is built as "salesQuotes(" + id +
 * ")", and optional ODataParameters are forwarded only on Get and List.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesQuoteApi : BaseApi, IGettableApi<SalesQuote>, ICreateableApi<SalesQuote>, IUpdateableApi<SalesQuote>
    {
        public SalesQuoteApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public SalesQuote Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesQuote>("salesQuotes(" + id + ")", parameters);
        }

        public ListResponse<SalesQuote> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesQuote>>("salesQuotes", parameters);
        }

        public SalesQuote Create(SalesQuote record)
        {
            return ApiClient.Post<SalesQuote>("salesQuotes", record);
        }

        /// <summary>
        /// The record's own Id selects the target. A null Id produces "salesQuotes()".
        /// </summary>
        public SalesQuote Update(SalesQuote record)
        {
            return ApiClient.Patch<SalesQuote>("salesQuotes(" + record.Id + ")", record);
        }

        /// <summary>
        /// Appends "/Microsoft.NAV.send" to the keyed quote path and runs it through PerformAction
        /// without returning a result.
        /// </summary>
        public void Send(string id)
        {
            ApiClient.PerformAction("salesQuotes(" + id + ")/Microsoft.NAV.send");
        }
    }
}
