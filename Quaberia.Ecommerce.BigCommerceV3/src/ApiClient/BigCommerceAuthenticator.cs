/*
 * Adds the store's client id and access token as the x-auth-client and x-auth-token headers on
 * every request the RestClient sends, finishing synchronously with a default ValueTask.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;

namespace Quaberia.Ecommerce.BigCommerceV3.ApiClient
{
    public class BigCommerceAuthenticator : IAuthenticator
    {
        private readonly string _accessToken;
        private readonly string _clientId;

        public BigCommerceAuthenticator(string accessToken, string clientId)
        {
            _accessToken = accessToken;
            _clientId = clientId;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            request.AddOrUpdateHeader("x-auth-client", _clientId);
            request.AddOrUpdateHeader("x-auth-token", _accessToken);
            return default;
        }
    }
}
