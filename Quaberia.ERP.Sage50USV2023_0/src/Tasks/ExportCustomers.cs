/*
 * Task that exports customers, defaulting to sage_50_us_export_customers.xml and tagged with a
 * Task attribute; each run builds a fresh ExportCustomersRuntime from the task's output, export
 * type, filter and modified-date settings and hands the task to Run.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Export Customers", "Workflow"), HelpLink("sage-50-us/export-customers.html")]
    public class ExportCustomers : BaseExportCompany
    {
        public ExportCustomers() : base()
        {
            Name = "Export Customers";
            OutputFile.Value = "sage_50_us_export_customers.xml";
        }

        protected override QuaberiaObject RunInternal(global::Quaberia.Core.Interfaces.IProgress progress, global::Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            return new ExportCustomersRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
}
