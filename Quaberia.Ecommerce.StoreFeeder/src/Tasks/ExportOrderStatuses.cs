/*
 * Exports order statuses from the "order-status" resource, passing "order_statuses" to the export
 * base and identifying each record by Name.
 */
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using OrderStatus = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.OrderStatus;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/export-order-statuses.html")]
    [Task("Export Order Statuses", "Workflow")]
    public class ExportOrderStatuses : BaseStoreFeederExportTask<OrderStatus>
    {
        public ExportOrderStatuses() : base("order_statuses")
        {
            Name = "Export Order Statuses";
        }

        protected override string Resource => "order-status";

        protected override string GetFriendlyIdentifier(OrderStatus record)
        {
            return record.Name;
        }

        /// <summary>
        /// Overridden because the default would produce "orderstatus".
        /// </summary>
        protected override string GetFriendlyTypeName()
        {
            return "order statuses";
        }
    }
}
