using Newtonsoft.Json;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.Shiptheory.Client;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Helpers
{
    /// <summary>
    /// Signs in to the platform with email and password and returns its answer, which holds the
    /// token when the sign-in is accepted.
    /// </summary>
    internal static class AuthenticationTokenHelper
    {
        internal static AuthenticationResponse GetAuthenticationToken(string email, string password)
        {
            using (var client = new RestClient(ShiptheoryApiClient.BaseUrl))
            {
                client.SetupRestClientFromQuaberiaSettings();

                var request = new RestRequest("token", Method.Post);
                request.AddStringBody(JsonConvert.SerializeObject(new AuthenticationRequest() { Email = email, Password = password }), DataFormat.Json);

                var response = client.ExecuteAsync(request).GetAwaiter().GetResult();

                // A refused sign-in still answers with a body (success false); no body at all
                // means the call itself failed.
                if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
                {
                    throw response.ErrorException;
                }

                return JsonConvert.DeserializeObject<AuthenticationResponse>(response.Content ?? string.Empty) ?? new AuthenticationResponse();
            }
        }
    }
}
