/*
 * Supplies the credit-memo parts of a lookup result: records come from the company's customer
 * credit memo factory, and each is identified by the reference number read through the Transaction
 * type.
 */
using System.Windows.Forms;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class CustomerCreditMemoLookupResult : LookupResult<CustomerCreditMemo>
    {
        internal override string GetId(CustomerCreditMemo record)
        {
            return ((Transaction)record).ReferenceNumber;
        }

        internal override EntityFactoryBase<CustomerCreditMemo> Factory
        {
            get
            {
                return (EntityFactoryBase<CustomerCreditMemo>)Company.Factories.CustomerCreditMemoFactory;
            }
        }

    }
}
