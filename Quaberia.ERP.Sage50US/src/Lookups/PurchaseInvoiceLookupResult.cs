/*
 * Lets purchase invoice results load through the purchase invoice factory, and reports an
 * invoice's ReferenceNumber as its identifier.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;


namespace Quaberia.ERP.Sage50US.Lookups
{
    class PurchaseInvoiceLookupResult : LookupResult<Sage.Peachtree.API.PurchaseInvoice>
    {
        internal override string GetId(PurchaseInvoice record)
        {
            return record.ReferenceNumber;
        }

        internal override EntityFactoryBase<PurchaseInvoice> Factory
        {
            get { return this.Company.Factories.PurchaseInvoiceFactory; }
        }
    }
}
