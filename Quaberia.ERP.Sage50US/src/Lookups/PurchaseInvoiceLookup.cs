/*
 * Binds the generic EntityLookup to Sage purchase invoices, so key, reference and field lookups
 * use the company's purchase invoice factory and list. Results come back as
 * PurchaseInvoiceLookupResult.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class PurchaseInvoiceLookup : EntityLookup<Sage.Peachtree.API.PurchaseInvoice, PurchaseInvoiceLookupResult, Sage.Peachtree.API.PurchaseInvoice>
    {
        public PurchaseInvoiceLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<PurchaseInvoice> Factory
        {
            get
            {
                return this.Company.Factories.PurchaseInvoiceFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<PurchaseInvoice> List
        {
            get
            {
                return this.Company.Factories.PurchaseInvoiceFactory.List();
            }
        }
    }
}
