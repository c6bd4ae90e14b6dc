/*
 * Order status numbered from one, so the default value zero names no member.
 */
namespace Quaberia.Ecommerce.Bluepark.Enums
{
    public enum OrderStatus
    {
        Pending = 1
    }
}
