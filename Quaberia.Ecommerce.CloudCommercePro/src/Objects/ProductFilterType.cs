/*
 * Names two product filter kinds; Id, as value 0, is the default.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public enum ProductFilterType
    {
        Id,
        Barcode
    }
}
