/*
 * Eight order statuses in upper-case underscore form; as no values are assigned, they number 0
 * (WAITING_PAYMENT) to 7 (REMORSE_PERIOD).
 */
namespace Quaberia.Ecommerce.ManoMano.Enums
{
    #pragma warning disable CS1591
    public enum OrderStatus
    {
        WAITING_PAYMENT,
        PENDING,
        REFUSED,
        PREPARATION,
        SHIPPED,
        REFUNDED,
        REFUNDING,
        REMORSE_PERIOD
    }
    #pragma warning restore CS1591
}
