/*
 * Adds a bearer token and the application id header to every request the client sends. The token
 * is fetched from the connection again on each request, and any existing headers of the same names
 * are replaced.
 */
using RestSharp;
using RestSharp.Authenticators;
using System.Threading.Tasks;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.Api
{
    internal class YoozRequestAuthenticator : IAuthenticator
    {
        private readonly YoozConnection _connection;

        public YoozRequestAuthenticator(YoozConnection connection)
        {
            _connection = connection;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            request.AddOrUpdateHeader("Authorization", "Bearer " + _connection.GetAccessToken());
            request.AddOrUpdateHeader(Consts.Api.ApplicationIdHeader, _connection.ApplicationId);
            return new ValueTask();
        }
    }
}
