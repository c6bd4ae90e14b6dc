/*
 * Three content kinds; FILE is 0 and the default, and ToString gives the names in upper case.
 */
namespace Quaberia.Ecommerce.Shopify.Model
{
    public enum FileContentTypeEnum
    {
        FILE,
        IMAGE,
        VIDEO
    }
}
