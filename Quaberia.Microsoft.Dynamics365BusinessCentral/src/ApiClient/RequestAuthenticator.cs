/*
 * Adds a bearer token from the connection to each outgoing request; the client sets it as its
 * Authenticator, so RestSharp calls Authenticate before every send.
 */
using RestSharp;
using RestSharp.Authenticators;
using System.Threading.Tasks;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class RequestAuthenticator : IAuthenticator
    {
        private readonly Dynamics365BusinessCentralConnection _connection;

        public RequestAuthenticator(Dynamics365BusinessCentralConnection connection)
        {
            _connection = connection;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // AddOrUpdate replaces any existing Authorization header, so a request sent again by
            // the 429 retry loop gets a fresh token instead of a second header.
            request.AddOrUpdateHeader("Authorization", "Bearer " + _connection.GetAccessToken());
            return new ValueTask();
        }
    }
}
