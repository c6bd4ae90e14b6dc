/*
 * Exports Sage 50 US general journal entries, adding the reversing flag and every entry line to
 * the shared document mapping.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Needs no extra lookups, so it keeps the base Connect and has no finalizer.
    /// </summary>
    internal class ExportGeneralJournalEntriesRuntime : BaseExportDocumentRuntime<GeneralJournalEntry, Objects.GeneralJournalEntry>
    {
        public override EntityList<GeneralJournalEntry> GetList()
        {
            return Connection.Company.Factories.GeneralJournalEntryFactory.List();
        }

        public override Objects.GeneralJournalEntry ProcessRecord(GeneralJournalEntry record)
        {
            var result = base.ProcessRecord(record);

            result.IsReversingTransaction = record.IsReversingTransaction;

            foreach (var line in record.GeneralJournalEntryLines)
            {
                // Each line is converted by the generic GetLine, asked for the export's journal
                // entry line type, in the order the SDK returns the lines.
                result.GeneralJournalEntryLines.Add(GetLine<Objects.GeneralJournalEntryLine>(line));
            }

            return result;
        }
    }

    public class ExportGeneralJournalEntries : BaseExportDocument
    {
        public ExportGeneralJournalEntries()
        {
            Name = "Export General Journal Entries";
            // Default output file name set on construction.
            OutputFile.Value = "sage_50_us_export_general_journal_entries.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Settings are copied onto a new runtime, which Run connects and executes, with this
            // task supplying the connection pointer and receiving the result and counts.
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
