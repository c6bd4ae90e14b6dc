/*
 * Lists owners one page per call through the shared client's Get, sending limit, after, email and
 * archived as query parameters.
 */
using System.Collections.Generic;
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.CRM.HubSpot.Api;

public class OwnerApi : BaseApi
{
	public OwnerApi(HubSpotApiClient apiClient) : base(apiClient)
	{
	}

	public PagedResultList<Owner> List(int? limit = null, string after = null, string email = null, bool? archived = null)
	{
		var parameters = new List<RestSharp.Parameter>();

		AddParamIfPopulated(parameters, "limit", limit?.ToString());
		AddParamIfPopulated(parameters, "after", after?.ToString());
		AddParamIfPopulated(parameters, "email", email);
		// archived travels as 'True' or 'False', produced by bool.ToString().
		AddParamIfPopulated(parameters, "archived", archived?.ToString());

		return ApiClient.Get<PagedResultList<Owner>>("crm/v3/owners/", parameters);
	}
}
