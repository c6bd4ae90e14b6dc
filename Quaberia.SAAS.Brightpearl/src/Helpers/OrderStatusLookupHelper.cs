namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds OrderStatus ids by name, from the full list the service returns.
    /// </summary>
    public class OrderStatusLookupHelper : BaseGetLookupHelper<OrderStatus, string>
    {
        public OrderStatusLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.order;
        }

        protected override string GetResource()
        {
            return "order-status";
        }

        protected override string GetLookupValue(OrderStatus record)
        {
            return record.name;
        }
    }
}
