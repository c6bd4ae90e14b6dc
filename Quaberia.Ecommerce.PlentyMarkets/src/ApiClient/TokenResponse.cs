/*
 * Holds the login reply: access and refresh tokens, token type, and lifetime in expiresIn.
 */
namespace Quaberia.Ecommerce.PlentyMarkets.ApiClient
{
    public class TokenResponse
    {
        public string accessToken { get; set; }
        public string tokenType { get; set; }
        public int expiresIn { get; set; }
        public string refreshToken { get; set; }
    }
}
