/*
 * Lists three product match choices. The default value is id, and ToString returns the lowercase
 * names.
 */
namespace Quaberia.Ecommerce.Prestashop.Enums
{
    public enum ProductsMatchField
    {
        id,
        reference,
        name
    }
}
