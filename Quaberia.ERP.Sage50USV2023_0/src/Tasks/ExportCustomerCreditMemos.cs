/*
 * Task that exports customer credit memos, defaulting to
 * sage_50_us_export_customer_credit_memos.xml; each run builds a fresh
 * ExportCustomerCreditMemosRuntime from the task's settings and passes the task itself to Run, so
 * counts and result are written back to it.
 */
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportCustomerCreditMemos : BaseExportDocument
    {
        public ExportCustomerCreditMemos() : base()
        {
            Name = "Export Customer Credit Memos";
            OutputFile.Value = "sage_50_us_export_customer_credit_memos.xml";
        }

        protected override QuaberiaObject RunInternal(global::Quaberia.Core.Interfaces.IProgress progress, global::Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            return new ExportCustomerCreditMemosRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
}
