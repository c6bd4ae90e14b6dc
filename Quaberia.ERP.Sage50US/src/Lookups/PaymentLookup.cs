/*
 * Binds the generic EntityLookup to Sage payments, so key, reference and field lookups load
 * through the company's payment factory. Results come back as PaymentLookupResult.
 */
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class PaymentLookup : EntityLookup<Sage.Peachtree.API.Payment, PaymentLookupResult, Sage.Peachtree.API.Payment>
    {
        public PaymentLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<Payment> Factory
        {
            get
            {
                return this.Company.Factories.PaymentFactory;
            }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<Payment> List
        {
            get
            {
                // Field lookups clear and filter this list, so each get hands back a fresh one
                // from the factory.
                return this.Company.Factories.PaymentFactory.List();
            }
        }
    }
}
