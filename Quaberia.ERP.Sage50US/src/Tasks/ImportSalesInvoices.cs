/*
 * Defines the Import Sales Invoices workflow task, which holds its import settings and their
 * defaults. Each run copies those settings into a new ImportSalesInvoicesRuntime, which performs
 * the import and returns the result.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Import Sales Invoices", "Workflow")]
    [HelpLink("sage-50-us/import-sales-invoices.html")]
    public class ImportSalesInvoices : BaseImportSalesDocument
    {

        #region Properties

        /// <summary>
        /// On by default; it is passed to the runtime together with the other settings.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Generate Reference Numbers")]
        [Description("Optionally enable this setting to use the next available reference number.")]
        public bool AutoGenerateReferenceNumbers { get; set; } = true;

        #endregion

        #region Methods

        /// <summary>
        /// Sets the defaults for a new task: customers are created automatically with generated
        /// account IDs, no match fields are selected, and the success and fail files get fixed
        /// names.
        /// </summary>
        public ImportSalesInvoices()
        {
            // Get clean slate by default
            AutoCreateCustomers = true;
            AutoGenerateAccountId = true;
            MatchCustomersOn = new List<MatchCustomersEnum>();
            Name = "Import Sales Invoices";
            SuccessFile.Value = "sage_50_us_import_sales_invoices_success.xml";
            FailFile.Value = "sage_50_us_import_sales_invoices_fail.xml";
        }

        /// <summary>
        /// Copies every setting onto a new runtime on each run. A setting added to this task must
        /// also be copied here, or the runtime will use its own default.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ImportSalesInvoicesRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates,
                AutoCreateCustomers = AutoCreateCustomers,
                AutoGenerateAccountId = AutoGenerateAccountId,
                MatchCustomersOn = MatchCustomersOn,
                AutoCreateInventoryItems = AutoCreateInventoryItems,
                UseItemGlAccount = UseItemGlAccount,
                AutoGenerateReferenceNumbers = AutoGenerateReferenceNumbers
            }.Run<ImportSalesInvoices>(this, progress, log, input);
        }

        #endregion
    } // ImportSalesInvoices //
} // Quaberia.ERP.Sage50US.Tasks //
