/*
 * Looks up receipts in the company through its receipt factory. Both getters go back to the
 * company on every access, so List builds a new entity list each time it is read.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class ReceiptLookup : EntityLookup<Receipt, ReceiptLookupResult, Sage.Peachtree.API.Receipt>
    {
        public ReceiptLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<Receipt> Factory
        {
            get
            {
                return Company.Factories.ReceiptFactory;
            }
        }

        internal override EntityList<Receipt> List
        {
            get
            {
                return Company.Factories.ReceiptFactory.List();
            }
        }
    }
}
