using Quaberia.CRM.webCRM.Client;
using Quaberia.CRM.webCRM.Model;
using RestSharp;

namespace Quaberia.CRM.webCRM.Api
{
    /// <summary>
    /// Signs in to webCRM with the Application Token.
    /// </summary>
    internal class AuthApi
    {
        public ApiClient ApiClient { get; private set; }

        public AuthApi(ApiClient apiClient)
        {
            ApiClient = apiClient;
        }

        /// <summary>
        /// Exchanges the Application Token for an access token; a refused sign-in is answered with
        /// IsError and its description.
        /// </summary>
        public TokenResponse AuthApiLoginPost(string authCode)
        {
            var request = ApiClient.NewRequest(Method.Post, Consts.Endpoints.AuthLogin);
            request.AddHeader("authCode", authCode);
            var response = ApiClient.Execute(request, true);
            var token = string.IsNullOrEmpty(response.Content) ? null : ApiClient.Deserialize<TokenResponse>(response);
            if (token == null || (!response.IsSuccessful && !token.IsError))
            {
                throw new ApiException((int)response.StatusCode, response.Content, Consts.Error.FailedToParseResponse);
            }
            return token;
        }
    }
}
