/*
 * Exports the orders in one status. The selected OrderStatus picks the list endpoint, and the base
 * export task writes the returned orders to XML.
 */
using RestSharp;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.DDTrackPlus.API.Model.Orders;
using Quaberia.SAAS.DDTrackPlus.Enums;

namespace Quaberia.SAAS.DDTrackPlus.Tasks
{
    [Task("Export Orders", "Workflow")]
    [HelpLink("export-orders.html")]
    public class ExportOrders : BaseDDTrackPlusExportTask<Order>
    {
        public ExportOrders() : base("orders")
        {
            Name = "Export Orders";
        }

        #region Properties

        [Category("DD Track+ Settings")]
        [DisplayName("Order Status")]
        [Description("Orders matching the given status will be exported.")]
        public OrderStatus OrderStatus { get; set; }

        protected override string Resource
        {
            get
            {
                // Connection is only set once the task runs, so Resource must not be read before
                // then; sandbox paths gain a demo/ prefix.
                string baseUrl = Connection.Environment == EnvironmentType.Sandbox ? "demo/" : "";

                switch (OrderStatus)
                {
                    case OrderStatus.Pending:
                        return baseUrl + "GetPendingOrders";

                    case OrderStatus.Processing:
                        return baseUrl + "GetProcessingOrders";

                    case OrderStatus.Despatched:
                        return baseUrl + "GetDespatchedOrders";

                    // Any status not matched above, such as All, falls back to the new-orders
                    // endpoint.
                    default:
                        return baseUrl + "GetNewOrders";
                }
            }
        }

        #endregion Properties
    }
}
