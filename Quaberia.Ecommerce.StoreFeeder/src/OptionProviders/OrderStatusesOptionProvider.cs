/*
 * Supplies order status choices to option editors. It reads the "order-status" resource and pairs
 * each status's ID, as text, with its Name.
 */
using OrderStatus = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.OrderStatus;

namespace Quaberia.Ecommerce.StoreFeeder.OptionProviders
{
    public class OrderStatusesOptionProvider : BaseStoreFeederOptionProvider<OrderStatus>
    {
        protected override string Resource => "order-status";

        protected override string GetID(OrderStatus record)
        {
            return record.ID.ToString();
        }

        protected override string GetTitle(OrderStatus record)
        {
            return record.Name;
        }
    }
}
