/*
 * Adds a bearer Authorization header to each request; RestSharp calls Authenticate before sending,
 * and the token is asked of the connection on every call.
 */
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using Quaberia.CRM.HubSpot.Objects;

namespace Quaberia.CRM.HubSpot.Api;

internal class HubSpotRequestAuthenticator : IAuthenticator
{
	private readonly HubSpotConnection		_connection;

	public HubSpotRequestAuthenticator(HubSpotConnection connection)
	{
		_connection = connection;
	}

	public ValueTask Authenticate(RestClient client, RestRequest request)
	{
		request.AddOrUpdateHeader("Authorization", "Bearer " + _connection.GetAccessToken());
		return default;
	}
}
