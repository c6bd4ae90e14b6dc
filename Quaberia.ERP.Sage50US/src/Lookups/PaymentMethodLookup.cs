/*
 * Builds a name lookup over the company's receivables payment method names, giving the collection
 * to CollectionLookup and naming each entry by its Name.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    class PaymentMethodLookup : CollectionLookup<PaymentMethodName>
    {
        internal PaymentMethodLookup(Sage.Peachtree.API.Company company) : base(company.Defaults.Receivables.PaymentMethodNames)
        {
        }

        internal override string GetName(PaymentMethodName t)
        {
            return t.Name;
        }
    }
}
