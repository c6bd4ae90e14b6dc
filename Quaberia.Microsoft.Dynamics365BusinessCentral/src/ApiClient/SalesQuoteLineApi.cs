/*
 * Handles quote lines as children of a quote. Every path starts with "salesQuotes(parentId)" and
 * then names salesQuoteLines, so every method needs the parent quote's id first. For example,
 * parentId "q1" and id "l2" give "salesQuotes(q1)/salesQuoteLines(l2)".
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesQuoteLineApi : BaseApi, IGettableChildApi<SalesQuoteLine>, ICreateableChildApi<SalesQuoteLine>, IUpdateableChildApi<SalesQuoteLine>
    {
        public SalesQuoteLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public SalesQuoteLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesQuoteLine>("salesQuotes(" + parentId + ")/salesQuoteLines(" + id + ")", parameters);
        }

        /// <summary>
        /// Lists only the lines under the given parent quote. There is no path that spans all
        /// quotes.
        /// </summary>
        public ListResponse<SalesQuoteLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesQuoteLine>>("salesQuotes(" + parentId + ")/salesQuoteLines", parameters);
        }

        /// <summary>
        /// The new line is posted to the parent's line collection, which ties it to the quote named
        /// by parentId.
        /// </summary>
        public SalesQuoteLine Create(string parentId, SalesQuoteLine record)
        {
            return ApiClient.Post<SalesQuoteLine>("salesQuotes(" + parentId + ")/salesQuoteLines", record);
        }

        /// <summary>
        /// The path combines the caller's parentId with the record's own Id. Both must refer to the
        /// same quote and line for the PATCH to address the intended line.
        /// </summary>
        public SalesQuoteLine Update(string parentId, SalesQuoteLine record)
        {
            return ApiClient.Patch<SalesQuoteLine>("salesQuotes(" + parentId + ")/salesQuoteLines(" + record.Id + ")", record);
        }
    }
}
