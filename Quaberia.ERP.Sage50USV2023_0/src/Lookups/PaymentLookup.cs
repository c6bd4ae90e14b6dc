/*
 * Binds the generic entity lookup to Sage payments, with the payment factory for loads by key and
 * its list for field-filtered searches.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class PaymentLookup : EntityLookup<Payment, PaymentLookupResult, Payment>
    {
        public PaymentLookup(Company company) : base(company) { }

        internal override EntityFactoryBase<Payment> Factory
        {
            get { return Company.Factories.PaymentFactory; }
        }

        internal override EntityList<Payment> List
        {
            get { return Company.Factories.PaymentFactory.List(); }
        }
    }
}
