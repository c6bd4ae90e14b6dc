/*
 * Two-way choice with fixed integer values, Modified as 0 and All as 1.
 */
namespace Quaberia.Ecommerce.BigCommerceV3
{
    public enum ModifiedAllEnum
    {
        Modified = 0,
        All = 1
    }
}
