/*
 * Adds the stored access token to each outgoing RestSharp request as a bearer Authorization
 * header. When the token is null or empty, the request goes out unchanged.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Authenticators;

namespace Quaberia.Ecommerce.StoreFeeder.API
{
    public class StoreFeederAuthenticator : IAuthenticator
    {
        private readonly string _accessToken;

        public StoreFeederAuthenticator(string accessToken)
        {
            _accessToken = accessToken;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            // Only add the Authorization header if an access token was provided.
            if (!string.IsNullOrEmpty(_accessToken))
            {
                // AddOrUpdateHeader replaces any existing Authorization header, so running this
                // twice on one request leaves a single header.
                request.AddOrUpdateHeader("Authorization", $"Bearer {_accessToken}");
            }

            // default(ValueTask) is an already-completed task, because the work above is
            // synchronous.
            return default;
        }
    }
}
