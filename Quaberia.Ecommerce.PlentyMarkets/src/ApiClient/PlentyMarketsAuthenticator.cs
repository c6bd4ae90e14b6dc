/*
 * Adds a bearer token header to outgoing requests except the login and token-refresh calls, and
 * refreshes the connection's token first when it has expired.
 */
using RestSharp;
using RestSharp.Authenticators;
using System.Threading.Tasks;
using Quaberia.Ecommerce.PlentyMarkets.Objects;

namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    public class PlentyMarketsAuthenticator : IAuthenticator
    {
        private readonly PlentyMarketsConnection _connection;

        public PlentyMarketsAuthenticator(PlentyMarketsConnection connection)
        {
            _connection = connection;
        }

        public System.Threading.Tasks.ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // A request gets no header when no access token is stored yet.
            if (request.Resource != Consts.Resource.TokenRefresh && request.Resource != Consts.Resource.Login && string.IsNullOrEmpty(_connection.AccessToken) == false)
            {
                if (_connection.IsExpired)
                {
                    AuthenticationHelper.RefreshAccessToken(_connection);
                }

                // The token is read after any refresh, so the header carries the token the
                // connection holds at that point.
                request.AddHeader("Authorization", $"Bearer {_connection.AccessToken}");
            }

            return default;
        }
    }
}
