using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class SalesInvoiceLookupResult : LookupResult<SalesInvoice>
    {
        /// <summary>
        /// Sales invoices are identified by ReferenceNumber, which is also the field matched during
        /// the update lookup.
        /// </summary>
        internal override string GetId(SalesInvoice record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<SalesInvoice> Factory
        {
            get
            {
                return Company.Factories.SalesInvoiceFactory;
            }
        }
    }
}
