/*
 * Reads the property definitions and property groups for one object type through the shared
 * client's Get. That call throws on an error status or an unparsed body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Quaberia.CRM.HubSpot.Api.Objects;

namespace Quaberia.CRM.HubSpot.Api;

public class PropertyApi : BaseApi
{
	public PropertyApi(HubSpotApiClient apiClient) : base(apiClient)
	{
	}

	public ResultList<PropertyDefinition> ReadAllProperties(string objectType, bool? archived = null, IEnumerable<string> properties = null)
	{
		var parameters = new List<RestSharp.Parameter>();

		// Each parameter is added only when given. The final true argument asks RestSharp to
		// URL-encode the value, so the properties ['email','phone'] are joined into 'email,phone'
		// and sent with the comma encoded.
		if(archived.HasValue)
			parameters.Add(new RestSharp.QueryParameter("archived", archived.Value.ToString(), true));

		if(properties != null && properties.Count() > 0)
			parameters.Add(new RestSharp.QueryParameter("properties", string.Join(",", properties), true));

		return ApiClient.Get<ResultList<PropertyDefinition>>($"crm/v3/properties/{objectType}", parameters);
	}

	public ResultList<PropertyGroup> ReadAllPropertyGroups(string objectType)
	=> ApiClient.Get<ResultList<PropertyGroup>>($"crm/v3/properties/{objectType}/groups", null);
}
