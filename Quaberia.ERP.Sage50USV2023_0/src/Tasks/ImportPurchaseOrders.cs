/*
 * Workflow task that imports purchase orders into Sage 50 US. The constructor sets the task name
 * and the default success and fail file names. Each run copies the task's file and option settings
 * onto a new ImportPurchaseOrdersRuntime and hands the work to its Run method.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Core.Attributes.Task("Import Purchase Orders", "Workflow")]
    [Core.Attributes.HelpLink("sage-50-us/import-purchase-orders.html")]
    public class ImportPurchaseOrders : BaseImportPurchaseDocument
    {
        public ImportPurchaseOrders()
            : base()
        {
            Name = "Import Purchase Orders";
            SuccessFile.Value = "sage_50_us_import_purchase_orders_success.xml";
            FailFile.Value = "sage_50_us_import_purchase_orders_fail.xml";
        }

        /// <summary>
        /// A new runtime is built for every run, so its state is not shared between runs.
        /// </summary>
        protected override Core.Objects.QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, Core.Objects.QuaberiaObject input)
        {
            var runtime = new ImportPurchaseOrdersRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates,
                AutoCreateInventoryItems = AutoCreateInventoryItems,
                UseItemGlAccount = UseItemGlAccount
            };

            return runtime.Run<ImportPurchaseOrders>(this, progress, log, input);
        }
    }
}
