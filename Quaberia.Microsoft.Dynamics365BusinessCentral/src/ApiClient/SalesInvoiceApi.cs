/*
 * Maps the salesInvoices entity set onto calls to the shared client for read, create and update.
 * The methods keep no state of their own. Single-record methods put the caller's id string between
 * parentheses exactly as given, and the three action methods add a Microsoft.NAV action name after
 * that keyed segment.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class SalesInvoiceApi : BaseApi, IGettableApi<SalesInvoice>, ICreateableApi<SalesInvoice>, IUpdateableApi<SalesInvoice>
    {
        public SalesInvoiceApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public SalesInvoice Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<SalesInvoice>("salesInvoices(" + id + ")", parameters);
        }

        public ListResponse<SalesInvoice> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<SalesInvoice>>("salesInvoices", parameters);
        }

        public SalesInvoice Create(SalesInvoice record)
        {
            return ApiClient.Post<SalesInvoice>("salesInvoices", record);
        }

        /// <summary>
        /// The record serves as both the PATCH body and the source of the key. Set record.Id from a
        /// previously fetched or created invoice.
        /// </summary>
        public SalesInvoice Update(SalesInvoice record)
        {
            return ApiClient.Patch<SalesInvoice>("salesInvoices(" + record.Id + ")", record);
        }

        public void Post(string id)
        {
            ApiClient.PerformAction("salesInvoices(" + id + ")/Microsoft.NAV.post");
        }

        public void Send(string id)
        {
            ApiClient.PerformAction("salesInvoices(" + id + ")/Microsoft.NAV.send");
        }

        /// <summary>
        /// PostAndSend issues a single action call, "salesInvoices(id)/Microsoft.NAV.postAndSend",
        /// rather than calling Post and then Send.
        /// </summary>
        public void PostAndSend(string id)
        {
            ApiClient.PerformAction("salesInvoices(" + id + ")/Microsoft.NAV.postAndSend");
        }
    }
}
