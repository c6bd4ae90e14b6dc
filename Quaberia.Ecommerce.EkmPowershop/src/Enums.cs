namespace Quaberia.Ecommerce.EkmPowershop
{
    /// <summary>
    /// The first half of an EKM operation name: Get reads, Set writes.
    /// </summary>
    public enum RequestType
    {
        Get,
        Set
    }

    /// <summary>
    /// The second half of an EKM operation name, the records it works on (GetOrders lists orders,
    /// GetOrder reads one).
    /// </summary>
    public enum EntityType
    {
        Order,
        Orders,
        OrderStatus,
        ProductStock,
        Customer,
        Customers
    }
}
