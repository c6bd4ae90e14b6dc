/*
 * Task that exports advance receipts, defaulting to sage_50_us_export_advance_receipts.xml; each
 * run builds a fresh ExportAdvanceReceiptsRuntime from the task's output, export type, filter and
 * modified-date settings and passes the task itself to Run, so results land back on it.
 */
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportAdvanceReceipts : BaseExportDocument
    {
        public ExportAdvanceReceipts() : base()
        {
            Name = "Export Advance Receipts";
            OutputFile.Value = "sage_50_us_export_advance_receipts.xml";
        }

        protected override QuaberiaObject RunInternal(global::Quaberia.Core.Interfaces.IProgress progress, global::Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            return new ExportAdvanceReceiptsRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
}
