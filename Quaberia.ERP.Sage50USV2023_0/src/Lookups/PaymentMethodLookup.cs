/*
 * Looks up entries in the company's receivables payment method names, matching each entry by its
 * Name.
 */
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class PaymentMethodLookup : CollectionLookup<PaymentMethodName>
    {
        internal PaymentMethodLookup(Company company) : base(company.Defaults.Receivables.PaymentMethodNames) { }

        internal override string GetName(PaymentMethodName t)
        {
            return t.Name;
        }
    }
}
