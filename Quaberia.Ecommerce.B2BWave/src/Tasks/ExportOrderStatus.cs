/*
 * Export task for B2B Wave order statuses: it passes order_statuses to the shared export base and
 * names status_orders.json as the resource to read, adding no filters of its own.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;
using System;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Serializable]
    [Task("Export Order Status", "Workflow")]
    [HelpLink("b2b-wave/export-order-status.html")]
    public class ExportOrderStatus : B2BWaveBaseExportTask<OrderStatus>
    {
        public ExportOrderStatus() : base("order_statuses")
        {
            this.Name = "Export Order Status";
        }

        protected override string Resource()
        {
            return "status_orders.json";
        }
    }
}
