/*
 * Routes get, list, create and update for the taxGroups entity set to the shared client. The class
 * keeps no state beyond what BaseApi holds, and keyed paths are built as "taxGroups(" + id + ")".
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class TaxGroupApi : BaseApi, IGettableApi<TaxGroup>, ICreateableApi<TaxGroup>, IUpdateableApi<TaxGroup>
    {
        public TaxGroupApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public TaxGroup Get(string id, ODataParameters parameters = null)
        {
            return ApiClient.Get<TaxGroup>("taxGroups(" + id + ")", parameters);
        }

        public ListResponse<TaxGroup> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<TaxGroup>>("taxGroups", parameters);
        }

        /// <summary>
        /// Posts to the unkeyed collection path. The client receives the record as the body.
        /// </summary>
        public TaxGroup Create(TaxGroup record)
        {
            return ApiClient.Post<TaxGroup>("taxGroups", record);
        }

        /// <summary>
        /// Uses the record's Id for the key. A null Id gives "taxGroups()".
        /// </summary>
        public TaxGroup Update(TaxGroup record)
        {
            return ApiClient.Patch<TaxGroup>("taxGroups(" + record.Id + ")", record);
        }
    }
}
