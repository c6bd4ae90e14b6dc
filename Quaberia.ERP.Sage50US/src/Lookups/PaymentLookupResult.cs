/*
 * Lets payment lookup results load through the payment factory, and reports a payment's
 * ReferenceNumber as its identifier rather than an ID field.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;


namespace Quaberia.ERP.Sage50US.Lookups
{
    class PaymentLookupResult : LookupResult<Sage.Peachtree.API.Payment>
    {
        internal override string GetId(Payment record)
        {
            return record.ReferenceNumber;
        }

        internal override EntityFactoryBase<Payment> Factory
        {
            get { return this.Company.Factories.PaymentFactory; }
        }
    }
}
