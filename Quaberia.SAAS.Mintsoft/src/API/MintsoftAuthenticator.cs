/*
 * Adds the connection's API key to each outgoing RestSharp request as query parameters, then
 * completes synchronously.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;

namespace Quaberia.SAAS.Mintsoft.API;

internal class MintsoftAuthenticator : IAuthenticator
{
    private readonly MintsoftConnection _connection;

    public MintsoftAuthenticator(MintsoftConnection connection)
    {
        _connection = connection;
    }

    public ValueTask Authenticate(RestClient client, RestRequest request)
    {
        // The same key is sent under two parameter names, APIKey and api_key.
        request.AddQueryParameter("APIKey", _connection.APIKey);
        request.AddQueryParameter("api_key", _connection.APIKey);
        return new ValueTask();
    }
}
