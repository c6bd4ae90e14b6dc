using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// API endpoints for retrieving restricted data tokens.
    /// </summary>
    public class TokensApi : BaseApi
    {
        /// <summary>
        /// Create an api instance with an AmazonSpApiClient providing the underlying http helpers and authentication
        /// </summary>
        /// <param name="client">The AmazonSpApiClient used for authentication and http requests</param>
        public TokensApi(AmazonSpApiClient client) : base(client)
        { }

        /// <summary>
        /// Returns a restricted data token for an input list of Selling Partner API operations and resources.
        /// </summary>
        /// <param name="body">The request body containing the restricted resources for which a token is required.</param>
        /// <returns>An access token for restricted operations.</returns>
        [RateLimit(1, 10)]
        public CreateRestrictedDataTokenResponse CreateRestrictedDataToken(CreateRestrictedDataTokenRequest body)
        {
            // verify the required parameter 'body' is set
            AssertParameterProvided(body, "body", "CreateRestrictedDataToken");

            // The key must match this class and method name so ThrottlingManager can find the
            // RateLimit attribute above.
            return ApiClient.Post<CreateRestrictedDataTokenRequest, CreateRestrictedDataTokenResponse>(
                "TokensApi.CreateRestrictedDataToken",
                "/tokens/2021-03-01/restrictedDataToken",
                body);
        }
    }
}
