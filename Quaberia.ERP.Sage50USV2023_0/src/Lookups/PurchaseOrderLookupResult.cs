/*
 * Identifies purchase order results by their ReferenceNumber and resolves them through the
 * company's purchase order factory.
 */
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class PurchaseOrderLookupResult : LookupResult<Sage.Peachtree.API.PurchaseOrder>
    {
        internal override string GetId(PurchaseOrder record)
        {
            // Two orders with the same reference number cannot be told apart by this id.
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<PurchaseOrder> Factory
        {
            get
            {
                return Company.Factories.PurchaseOrderFactory;
            }
        }
    }

}
