/*
 * Gives get, list, create and update over the vendors entity set. Each method builds a relative
 * path and passes it to the shared client's matching HTTP helper, and the id string is inserted
 * between parentheses as given.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class VendorApi : BaseApi, IGettableApi<Vendor>, ICreateableApi<Vendor>, IUpdateableApi<Vendor>
    {
        public VendorApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public Vendor Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<Vendor>("vendors(" + id + ")", parameters);
        }

        /// <summary>
        /// With no parameters, List asks for the whole vendors set as one ListResponse.
        /// </summary>
        public ListResponse<Vendor> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Vendor>>("vendors", parameters);
        }

        public Vendor Create(Vendor record)
        {
            return ApiClient.Post<Vendor>("vendors", record);
        }

        /// <summary>
        /// The vendor to patch is chosen by record.Id, and the same record serves as the body.
        /// </summary>
        public Vendor Update(Vendor record)
        {
            return ApiClient.Patch<Vendor>("vendors(" + record.Id + ")", record);
        }
    }
}
