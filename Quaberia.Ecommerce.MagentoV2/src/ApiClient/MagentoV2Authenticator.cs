using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;


namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    public class MagentoV2Authenticator : IAuthenticator
    {
        private string _token;

        public MagentoV2Authenticator(string token)
        {
            _token = token;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            request.AddHeader("Authorization", "Bearer " + _token);
            return new ValueTask();
        }
    }
}
