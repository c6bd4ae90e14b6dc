/*
 * Defines the "Import Sales Orders" task. The constructor sets the task name and the default
 * success and fail output files. RunInternal copies the input file, the output files and the
 * duplicate, customer and item settings onto a new ImportSalesOrdersRuntime and returns the result
 * of its Run.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks {
    [Task("Import Sales Orders", "Workflow")]
    [HelpLink("sage-50-us/import-sales-orders.html")]
    public class ImportSalesOrders : BaseImportSalesDocument {
        public ImportSalesOrders() {
            Name = "Import Sales Orders";
            SuccessFile.Value = "sage_50_us_import_sales_orders_success.xml";
            FailFile.Value = "sage_50_us_import_sales_orders_fail.xml";


        }

        /// <summary>
        /// A new runtime is built on each run, so no runtime state carries over from one run to the
        /// next.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input) {


            var runtime = new ImportSalesOrdersRuntime() {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,

                PreventDuplicates = PreventDuplicates,
                AutoCreateCustomers = AutoCreateCustomers,
                AutoGenerateAccountId = AutoGenerateAccountId,
                MatchCustomersOn = MatchCustomersOn,
                AutoCreateInventoryItems = AutoCreateInventoryItems,
                UseItemGlAccount = UseItemGlAccount
            };
            return runtime.Run(this, progress, log, input);
        }




    }
}
