/*
 * Reads accounts from the Business Central API through the shared client: Get fetches one account
 * by id and List fetches the whole collection, each passing optional OData parameters through.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class AccountApi : BaseApi, IGettableApi<Account>
    {
        public AccountApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient) { }

        public Account Get(string id, ODataParameters parameters = null)
        {
            // The id goes between the parentheses as given, with no quoting or encoding, so id abc
            // gives the path accounts(abc).
            return ApiClient.Get<Account>("accounts(" + id + ")", parameters);
        }

        public ListResponse<Account> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Account>>("accounts", parameters);
        }
    }
}
