/*
 * Lists four customer match choices. default(CustomersMatchField) is id, and ToString returns the
 * lowercase member names.
 */
namespace Quaberia.Ecommerce.Prestashop.Enums
{
    public enum CustomersMatchField
    {
        id,
        email,
        note,
        website
    }
}
