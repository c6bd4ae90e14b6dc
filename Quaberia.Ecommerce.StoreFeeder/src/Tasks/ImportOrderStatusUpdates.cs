/*
 * Import task that sends order status updates to "orders/override-order-statuses", passing
 * "order_status_updates" to the import base. Here the ImportBatchCollectionResponse alias refers
 * to ImportBatchListResponse of OrderStatusUpdateResponse.
 */
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using OrderStatusUpdate = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.OrderStatusUpdate;
using OrderStatusUpdateResponse = Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.OrderStatusUpdateResponse;
using ImportBatchCollectionResponse = Quaberia.Ecommerce.StoreFeeder.API.Model.Objects.ImportBatchListResponse<Quaberia.Ecommerce.StoreFeeder.API.Model.Orders.OrderStatusUpdateResponse>;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    [HelpLink("storefeeder/import-order-status-updates.html")]
    [Task("Import Order Status Updates", "Workflow")]
    public class ImportOrderStatusUpdates : BaseStoreFeederImportTask<OrderStatusUpdate, OrderStatusUpdateResponse, ImportBatchCollectionResponse>
    {
        public ImportOrderStatusUpdates() : base("order_status_updates")
        {
            Name = "Import Order Status Updates";
        }

        protected override string Resource => "orders/override-order-statuses";

        /// <summary>
        /// The order Number, as text, names each update.
        /// </summary>
        protected override string GetFriendlyIdentifier(OrderStatusUpdate record)
        {
            return record.Number.ToString();
        }

        /// <summary>
        /// Overridden because the default would give "orderstatusupdate".
        /// </summary>
        protected override string GetFriendlyTypeName()
        {
            return "order status update";
        }
    }
}
