namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// One page of orders.
    /// </summary>
    public class OrdersResponse : BaseStoreFeederPaginatedResponse<Order>
    {
    }
}
