using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Result class for purchase order line item lookup calls.
    /// </summary>
    class PurchaseOrderLineLookupResult : LookupResult<Sage.Peachtree.API.PurchaseOrderLine>
    {
        /// <summary>
        /// Does not override GetId, so Id falls back to the line's Guid key string.
        /// </summary>
        internal override EntityFactoryBase<PurchaseOrderLine> Factory
        {
            get { return this.Company.Factories.PurchaseOrderLineFactory; }
        }
    }
}
