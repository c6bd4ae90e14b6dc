/*
 * Defines the purchase invoice import task. The constructor sets its name and default success and
 * fail file names, and turns over-receiving off. RunInternal copies these and the inherited import
 * settings into a new ImportPurchaseInvoicesRuntime, then runs it with the task's progress, log
 * and input.
 */
using System;
using System.ComponentModel;

using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [TaskAttribute("Import Purchase Invoices", "Workflow")]
    [HelpLink("sage-50-us/import-purchase-invoices.html")]
    public class ImportPurchaseInvoices : BaseImportPurchaseDocument
    {
        /// <summary>
        /// This is off by default in the constructor, and its current value is passed to the
        /// runtime on each run.
        /// </summary>
        [CategoryAttribute("Import Settings"), DisplayName("Allow Over Receiving"), DescriptionAttribute("Allow the quantity on purchase invoice order lines to exceed the quantity remaining on the purchase order.")]
        public Boolean AllowOverReceiving { get; set; }

        public ImportPurchaseInvoices()
        {
            Name = "Import Purchase Invoices";

            SuccessFile.Value = "sage_50_us_import_purchase_invoices_success.xml";
            FailFile.Value = "sage_50_us_import_purchase_invoices_fail.xml";

            AllowOverReceiving = false;
        }

        /// <summary>
        /// A new runtime is built for every run, so settings changed between runs take effect on
        /// the next one.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var runtime = new ImportPurchaseInvoicesRuntime() 
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates,
                AutoCreateInventoryItems = AutoCreateInventoryItems,
                UseItemGlAccount = UseItemGlAccount,
                AllowOverReceiving = AllowOverReceiving
            };
            // The task itself is passed to the runtime along with the progress, log and input, and
            // the runtime's result is returned unchanged.
            return runtime.Run<ImportPurchaseInvoices>(this, progress, log, input);
        }
    }
}
