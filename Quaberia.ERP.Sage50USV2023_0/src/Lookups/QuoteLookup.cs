/*
 * Looks up quotes in the company through its quote factory. Both getters go back to the company on
 * every access, so List builds a new entity list each time it is read.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class QuoteLookup : EntityLookup<Quote, QuoteLookupResult, Sage.Peachtree.API.Quote>
    {
        public QuoteLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<Quote> Factory
        {
            get
            {
                return Company.Factories.QuoteFactory;
            }
        }

        internal override EntityList<Quote> List
        {
            get
            {
                return Company.Factories.QuoteFactory.List();
            }
        }
    }
}
