/*
 * All has value 0, so an unset field means All.
 */
namespace Quaberia.Ecommerce.Amazon.Objects
{
    public enum FulfillmentChannelEnum
    {
        All = 0,
        AFN = 1,
        MFN = 2
    }
}
