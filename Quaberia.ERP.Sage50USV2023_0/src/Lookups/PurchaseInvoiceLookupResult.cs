/*
 * Purchase invoice lookup results report the invoice's reference number as their Id and load
 * invoices through the purchase invoice factory.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class PurchaseInvoiceLookupResult : LookupResult<Sage.Peachtree.API.PurchaseInvoice>
    {
        internal override string GetId(Sage.Peachtree.API.PurchaseInvoice record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.PurchaseInvoice> Factory
        {
            get { return Company.Factories.PurchaseInvoiceFactory; }
        }
    }
}
