/*
 * Fetches all object schemas in a single Get. It adds an archived query parameter only when a
 * value is given, and sends it as 'True' or 'False'.
 */
using System.Collections.Generic;
using RestSharp;
using Quaberia.CRM.HubSpot.Api.Objects;

namespace Quaberia.CRM.HubSpot.Api;

public class SchemaApi : BaseApi
{
	public SchemaApi(HubSpotApiClient apiClient) : base(apiClient)
	{
	}

	public ResultList<Schema> GetAllSchemas(bool? archived = null)
	{
		var parameters = new List<RestSharp.Parameter>();

		if(archived.HasValue)
			parameters.Add(new RestSharp.QueryParameter("archived", archived.Value.ToString(), true));

		return ApiClient.Get<ResultList<Schema>>($"crm/v3/schemas", parameters);
	}
}
