/*
 * Binds the generic entity lookup to Sage purchase order lines through their factory. List yields
 * null, so these lines are found by key or reference rather than by field filters.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class PurchaseOrderLineLookup : EntityLookup<PurchaseOrderLine, PurchaseOrderLineLookupResult, PurchaseOrderLine>
    {
        public PurchaseOrderLineLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<PurchaseOrderLine> Factory
        {
            get { return Company.Factories.PurchaseOrderLineFactory; }
        }

        internal override EntityList<PurchaseOrderLine> List
        {
            get { return null; }
        }

    }
}
