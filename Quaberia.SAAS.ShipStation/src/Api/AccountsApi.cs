using System.Collections.Generic;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using System.Web;
using RestSharp;

namespace Quaberia.SAAS.ShipStation.Api
{
    /// <summary>
    /// Account-level calls. Each call goes through ApiClient.CallApi.
    /// </summary>
    public class AccountsApi : BaseApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsApi"/> class
        /// using ApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        public AccountsApi(ApiClient apiClient)
            : base(apiClient) { }

        /// <summary>
        /// Returns all tags in one reply without paging. An account with no tags gives an empty
        /// list.
        /// </summary>
        public List<Tag> ListAccountTags()
        {
            return this.Client.CallApi<List<Tag>>("accounts/listtags", Method.Get);
        }
    }
}
