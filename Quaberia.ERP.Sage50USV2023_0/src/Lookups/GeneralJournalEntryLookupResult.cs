/*
 * General journal entry lookup results report the entry's reference number as their Id, rather
 * than a GUID, and load entries through the matching factory.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class GeneralJournalEntryLookupResult : LookupResult<Sage.Peachtree.API.GeneralJournalEntry>
    {
        internal override string GetId(Sage.Peachtree.API.GeneralJournalEntry record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.GeneralJournalEntry> Factory
        {
            get { return Company.Factories.GeneralJournalEntryFactory; }
        }
    }
}
