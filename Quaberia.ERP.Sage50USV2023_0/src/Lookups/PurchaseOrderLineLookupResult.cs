/*
 * Ties lookup results for purchase order lines to the company's purchase order line factory, which
 * is used to resolve them.
 */
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class PurchaseOrderLineLookupResult : LookupResult<PurchaseOrderLine>
    {
        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<PurchaseOrderLine> Factory
        {
            get
            {
                return Company.Factories.PurchaseOrderLineFactory;
            }
        }
    }

}
