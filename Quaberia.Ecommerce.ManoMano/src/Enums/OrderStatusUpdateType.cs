/*
 * The two decisions an order status update can carry: accept or refuse.
 */
namespace Quaberia.Ecommerce.ManoMano.Enums
{
    #pragma warning disable CS1591
    public enum OrderStatusUpdateType
    {
        Accept,
        Refuse
    }
    #pragma warning restore CS1591
}
