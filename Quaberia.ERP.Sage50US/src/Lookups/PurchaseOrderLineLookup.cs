/*
 * Binds the generic EntityLookup to Sage purchase order lines, loading them through the company's
 * purchase order line factory. Since no list is supplied, only key and reference lookups apply,
 * and the identifier a result reports is its key Guid.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Lookup class for finding <see cref="T:Sage.Peachtree.API.PurchaseOrderLine"/> entities.
    /// </summary>
    class PurchaseOrderLineLookup : EntityLookup<Sage.Peachtree.API.PurchaseOrderLine, PurchaseOrderLineLookupResult, Sage.Peachtree.API.PurchaseOrderLine>
    {
        public PurchaseOrderLineLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<PurchaseOrderLine> Factory
        {
            get
            {
                return Company.Factories.PurchaseOrderLineFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<PurchaseOrderLine> List
        {
            get
            {
                // FromField and FromFields call Clear on this value, so field lookups cannot be
                // used for this type.
                return null;
            }
        }
    }
}
