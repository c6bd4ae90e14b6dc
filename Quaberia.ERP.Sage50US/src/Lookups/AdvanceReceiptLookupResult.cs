/*
 * Supplies the advance-receipt parts of a lookup result: records come from the company's advance
 * receipt factory, and each record is identified by the reference number read through the
 * Transaction type.
 */
using System.Windows.Forms;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class AdvanceReceiptLookupResult : LookupResult<AdvanceReceipt>
    {
        internal override string GetId(AdvanceReceipt record)
        {
            return ((Transaction)record).ReferenceNumber;
        }

        internal override EntityFactoryBase<AdvanceReceipt> Factory
        {
            get
            {
                return (EntityFactoryBase<AdvanceReceipt>)Company.Factories.AdvanceReceiptFactory;
            }
        }

    }
}
