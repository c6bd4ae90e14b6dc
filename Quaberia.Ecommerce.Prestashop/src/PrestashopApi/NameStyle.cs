/*
 * Lists four name styles with the values 0 to 3 in declaration order. AsIs is the default value.
 */
namespace Quaberia.Ecommerce.Prestashop.PrestashopApi
{
    public enum NameStyle
    {
        AsIs,
        CamelCase,
        LowerCase,
        PascalCase
    }
}
