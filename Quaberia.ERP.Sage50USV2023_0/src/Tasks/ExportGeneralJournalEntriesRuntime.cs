/*
 * Exports Sage general journal entries: GetList lists them through the company's
 * GeneralJournalEntryFactory, and ProcessRecord builds each export object from the base document
 * mapping, then adds the reversing flag and the converted lines.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    internal class ExportGeneralJournalEntriesRuntime : BaseExportDocumentRuntime<GeneralJournalEntry, Objects.GeneralJournalEntry>
    {
        public override EntityList<GeneralJournalEntry> GetList()
        {
            return Connection.Company.Factories.GeneralJournalEntryFactory.List();
        }

        public override Objects.GeneralJournalEntry ProcessRecord(GeneralJournalEntry record)
        {
            var rtnVal = base.ProcessRecord(record);

            rtnVal.IsReversingTransaction = record.IsReversingTransaction;

            foreach (var recordGeneralJournalEntryLine in record.GeneralJournalEntryLines)
            {
                // Each SDK line is converted by GetLine and appended in the order the entry lists
                // it.
                rtnVal.GeneralJournalEntryLines.Add(GetLine<Objects.GeneralJournalEntryLine>(recordGeneralJournalEntryLine));
            }

            return rtnVal;
        }
    }
}
