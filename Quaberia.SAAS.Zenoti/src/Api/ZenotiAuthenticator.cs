/*
 * Adds a bearer Authorization header to each request, replacing any existing one.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;

namespace Quaberia.SAAS.Zenoti.Api
{
    public class ZenotiAuthenticator : IAuthenticator
    {
        private readonly Objects.ZenotiConnection _connection;

        public ZenotiAuthenticator(Objects.ZenotiConnection connection)
        {
            _connection = connection;
        }

        /// <inheritdoc />
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // The token is requested from the connection on every request; no copy is kept here.
            request.AddOrUpdateHeader("Authorization", "bearer " + _connection.GetAccessToken());
            return new ValueTask();
        }
    }
}
