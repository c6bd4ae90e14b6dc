/*
 * Fetches the organisational units from the orgUnits resource as a single response holding the
 * unit list and an all-units access flag.
 */
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Api
{
    internal class OrganisationalUnitsApi : BaseApi
    {
        internal OrganisationalUnitsApi(YoozApiClient apiClient) : base(apiClient)
        { }

        internal ListOrganisationalUnitsResponse ListOrganisationalUnits()
        {
            return ApiClient.Get<ListOrganisationalUnitsResponse>("orgUnits");
        }
    }
}
