/*
 * Registers "Export Receipts" as a workflow task on the ODBC export base class. The constructor
 * sets the default output file and sets the modified-date filter to midnight of the current local
 * day. RunInternal copies the output file, export type, filters, query timeout and that date onto
 * a new ExportReceiptsV2Runtime and runs it with this task as parent.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Export Receipts", "Workflow")]
    [HelpLink("sage-50-us/export-receipts.html")]
    public class ExportReceiptsV2 : BaseOdbcExport
    {
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateTimeModified { get; set; }

        public ExportReceiptsV2()
        {
            Name = "Export Receipts";
            OutputFile.Value = "sage_50_us_export_receipts.xml";
            DateTimeModified = DateTime.Today;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportReceiptsV2Runtime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                QueryTimeout = QueryTimeout,
                DateTimeModified = DateTimeModified
            }.Run<ExportReceiptsV2>(this, progress, log, input);
        }
    }
}
