/*
 * Two options for where authentication is placed: the query string or the authorization header.
 */
namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    public enum AuthenticationMethodEnum
    {
        QueryString,
        AuthorizationHeader
    }
}
