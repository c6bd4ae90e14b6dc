/*
 * Six order states; an unset field reads as Pending, value 0.
 */
namespace Quaberia.Ecommerce.Amazon.Objects
{
    public enum OrderStatusEnum
    {
        Pending = 0,
        Unshipped = 1,
        PartiallyShipped = 2,
        Shipped = 3,
        Canceled = 4,
        Unfulfillable = 5
    }
}
