/*
 * Binds the generic entity lookup to Sage general journal entries, supplying their factory for
 * loads by key and that factory's list for field-filtered searches.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class GeneralJournalEntryLookup : EntityLookup<GeneralJournalEntry, GeneralJournalEntryLookupResult, GeneralJournalEntry>
    {
        public GeneralJournalEntryLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<GeneralJournalEntry> Factory
        {
            get { return Company.Factories.GeneralJournalEntryFactory; }
        }

        internal override EntityList<GeneralJournalEntry> List
        {
            get { return Company.Factories.GeneralJournalEntryFactory.List(); }
        }
    }
}
