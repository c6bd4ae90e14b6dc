/*
 * Two regions; NA, value 0, is the default for unset fields.
 */
namespace Quaberia.Ecommerce.Amazon
{
    public enum Region
    {
        NA = 0,
        EU = 1
    }
}
