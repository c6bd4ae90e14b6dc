/*
 * Binds the generic EntityLookup to Sage general journal entries, so key, reference and field
 * lookups use the company's journal entry factory. Results come back as
 * GeneralJournalEntryLookupResult.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class GeneralJournalEntryLookup : EntityLookup<Sage.Peachtree.API.GeneralJournalEntry, GeneralJournalEntryLookupResult, Sage.Peachtree.API.GeneralJournalEntry>
    {
        public GeneralJournalEntryLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<GeneralJournalEntry> Factory
        {
            get
            {
                return this.Company.Factories.GeneralJournalEntryFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<GeneralJournalEntry> List
        {
            get
            {
                // Each get returns a fresh factory list, which field lookups clear and load with
                // their filter before taking the first entry.
                return this.Company.Factories.GeneralJournalEntryFactory.List();
            }
        }
    }
}
