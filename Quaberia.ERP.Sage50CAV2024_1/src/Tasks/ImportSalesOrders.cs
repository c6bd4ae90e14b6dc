/*
 * Registers the Import Sales Orders workflow task. On each run it builds a new
 * ImportSalesOrdersRuntime from its file, alert, reprocessing, customer matching and auto-create
 * settings, runs it, and returns the runtime's result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Properties;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Import Sales Orders", "Workflow")]
    [HelpLink("sage-50-caimport-sales-orders.html")]
    public class ImportSalesOrders : ImportSalesDocuments
    {
        /// <summary>
        /// Passes "sales_orders" to the base constructor and sets the display name.
        /// </summary>
        public ImportSalesOrders()
            : base("sales_orders")
        {
            Name = "Import Sales Orders";
        }

        /// <summary>
        /// A new runtime per run keeps each run's state separate, while settings are copied from
        /// this task's current configuration.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ImportSalesOrdersRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                AlertManagementRules = AlertManagementRules,
                PreventReprocessing = PreventReprocessing,
                MatchFields = MatchFields,
                AutoCreateCustomers = AutoCreateCustomers,
                AutoCreateItems = AutoCreateItems

            }.Run(this, progress, log, input);
        }
    }
}
