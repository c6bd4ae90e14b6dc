/*
 * Adds a bearer Authorization header to each outgoing request. It reads the token from the shared
 * connection when the request is sent, so a token stored by a later logon is used without
 * rebuilding the client.
 */
using RestSharp;
using RestSharp.Authenticators;
using System.Threading.Tasks;
using Quaberia.SAAS.DDTrackPlus.Model;

namespace Quaberia.SAAS.DDTrackPlus.API
{
    public class DDTrackPlusAuthenticator : IAuthenticator
    {
        private readonly DDTrackPlusConnection _connection;

        public DDTrackPlusAuthenticator(DDTrackPlusConnection connection)
        {
            _connection = connection;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            request.AddOrUpdateHeader("Authorization", $"Bearer {_connection.Token}");
            return new ValueTask();
        }
    }
}
