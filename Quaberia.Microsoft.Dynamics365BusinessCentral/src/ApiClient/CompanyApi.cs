/*
 * Reads company records only. Get and List build OData paths relative to the shared client and
 * pass them, with the optional query parameters, to its generic Get.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="Company">Company</see> object.
    /// </summary>
    public class CompanyApi : BaseApi, IGettableApi<Company>
    {
        public CompanyApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public Company Get(string id, ODataParameters parameters = null)
        {
            // The id goes inside the parentheses exactly as given, in OData key form, so an id of
            // abc gives the path companies(abc).
            return ApiClient.Get<Company>($"companies({id})", parameters);
        }

        public ListResponse<Company> List(ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<Company>>($"companies", parameters);
        }
    }
}
