/*
 * Lets journal entry results load through the journal entry factory, and reports the entry's
 * ReferenceNumber as its identifier rather than an ID field.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class GeneralJournalEntryLookupResult : LookupResult<GeneralJournalEntry>
    {
        internal override string GetId(GeneralJournalEntry record)
        {
            return record.ReferenceNumber;
        }

        internal override EntityFactoryBase<GeneralJournalEntry> Factory
        {
            get { return this.Company.Factories.GeneralJournalEntryFactory; }
        }
    }
}
