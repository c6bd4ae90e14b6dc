/*
 * Three-way choice with fixed integer values, New 0, Modified 1 and All 2.
 */
namespace Quaberia.Ecommerce.BigCommerceV3
{
    public enum NewModifiedAllEnum
    {
        New = 0,
        Modified = 1,
        All = 2
    }
}
