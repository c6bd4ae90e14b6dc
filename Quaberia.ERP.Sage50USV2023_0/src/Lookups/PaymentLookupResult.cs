/*
 * Payment lookup results report the payment's reference number as their Id and load payments
 * through the payment factory.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class PaymentLookupResult : LookupResult<Sage.Peachtree.API.Payment>
    {
        internal override string GetId(Sage.Peachtree.API.Payment record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Payment> Factory
        {
            get { return Company.Factories.PaymentFactory; }
        }
        
		
	}
}
