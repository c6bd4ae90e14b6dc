/*
 * Task that exports general journal entries, defaulting to
 * sage_50_us_export_general_journal_entries.xml; each run builds a fresh
 * ExportGeneralJournalEntriesRuntime from the task's settings and passes the task itself to Run,
 * so counts and result come back to it.
 */
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportGeneralJournalEntries : BaseExportDocument
    {
        public ExportGeneralJournalEntries() : base()
        {
            Name = "Export General Journal Entries";
            OutputFile.Value = "sage_50_us_export_general_journal_entries.xml";
        }

        protected override QuaberiaObject RunInternal(global::Quaberia.Core.Interfaces.IProgress progress, global::Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            return new ExportGeneralJournalEntriesRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }

    }
}
