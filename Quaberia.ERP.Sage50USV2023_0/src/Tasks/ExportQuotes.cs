/*
 * Registers the quote export as a workflow task named "Export Quotes" with a default output file.
 * RunInternal copies the output file, export type, filters and modified date onto a new
 * ExportQuotesRuntime, runs it with this task as parent and returns its result.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Export Quotes", "Workflow")]
    [HelpLink("sage-50-us/export-quotes.html")]
    public class ExportQuotes : BaseExportSalesDocument
    {
        public ExportQuotes()
        {
            Name = "Export Quotes";
            OutputFile.Value = "sage_50_us_export_quotes.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportQuotesRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run<ExportQuotes>(this, progress, log, input);
        }
    }
}
