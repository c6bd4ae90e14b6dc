/*
 * Defines the Export Receipts task, which adds one setting, ExportUpfrontInvoicePayments, to the
 * common export settings; it defaults to false. Each run copies the output file, export settings,
 * filters, page size and that flag into a new ExportReceiptsRuntime and starts it through Run,
 * whose result becomes the task's output.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    [Task("Export Receipts", "Workflow")]
    [HelpLink("sage-50-caexport-receipts.html")]
    public class ExportReceipts : BaseExportTask<Receipt>
    {
        [Category("Export Settings")]
        [DisplayName("Export Upfront Invoice Payments")]
        [Description("Set to true to include payments made directly against the sales invoice in the export.")]
        public bool ExportUpfrontInvoicePayments { get; set; }

        public ExportReceipts()
            : base("receipts")
        {
            Name = "Export Receipts";
            ExportUpfrontInvoicePayments = false;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportReceiptsRuntime
            {
                OutputFile = OutputFile,
                ExportSettings = ExportSettings,
                Filters = Filters,
                PageSize = PageSize,
                ExportUpfrontInvoicePayments = ExportUpfrontInvoicePayments
            }.Run(this, progress, log, input);
        }
    }
}
