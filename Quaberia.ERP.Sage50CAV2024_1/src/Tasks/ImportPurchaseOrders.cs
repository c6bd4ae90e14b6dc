/*
 * Defines the Import Purchase Orders task. On each run it copies its file, alerting, reprocessing,
 * vendor-matching and auto-creation settings into a new ImportPurchaseOrdersRuntime and returns
 * the result of running it.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using SimplySDK.PayableModule;
using Quaberia.Core.Helpers;
using System;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("sage-50-caimport-purchase-orders.html")]
    public class ImportPurchaseOrders : ImportPurchaseDocuments
    {
        public ImportPurchaseOrders() : base("purchase_orders") 
        {
            Name = "Import Purchase Orders";
        }

        protected override QuaberiaObject RunInternal
        (
            IProgress progress, 
            ILog log, 
            QuaberiaObject input
        )
        {
            ImportPurchaseOrdersRuntime task;

            // The task passes itself as the first argument to Run, together with the progress, log
            // and input it was given.
            task = new ImportPurchaseOrdersRuntime()
            {
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                AlertManagementRules = this.AlertManagementRules,
                PreventReprocessing = this.PreventReprocessing,
                MatchFields = this.MatchFields,
                AutoCreateVendors = this.AutoCreateVendors,
                AutoCreateItems = this.AutoCreateItems
            };

            return task.Run(this, progress, log, input);
        }
    }
}
