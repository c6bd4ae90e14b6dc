/*
 * Exports sales orders with their lines through BaseSalesDocumentExport. Unlike the invoice, quote
 * and credit memo exports, it has no PDF setting and no ProcessRecord override, so each record
 * receives only the base processing.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/salesOrders

    [Task("Export Sales Orders", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/export-sales-orders.html")]
    public class ExportSalesOrders : BaseSalesDocumentExport<Model.SalesOrder, Model.SalesOrderLine>
    {
        public ExportSalesOrders() : base("sales_orders")
        {
            Name = "Export Sales Orders";
        }

        // BaseExportTask

        protected override IGettableApi<Model.SalesOrder> GetApi()
        {
            return Client.SalesOrders;
        }

        protected override void AddParameters(ODataParameters parameters)
        {
            // Lines are always expanded, and then the base class gets the parameters to add its
            // own expansions.
            parameters.Expand.Add("salesOrderLines");

            base.AddParameters(parameters);
        }
    }
}
