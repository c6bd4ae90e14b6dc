/*
 * Adapts the generic entity lookup to advance receipts: Factory and List both go through the
 * company's advance receipt factory, reached via the Company that the constructor passes to the
 * base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class AdvanceReceiptLookup : EntityLookup<AdvanceReceipt, AdvanceReceiptLookupResult, AdvanceReceipt>
    {
        internal override EntityFactoryBase<AdvanceReceipt> Factory
        {
            get
            {
                return (EntityFactoryBase<AdvanceReceipt>)Company.Factories.AdvanceReceiptFactory;
            }
        }
        internal override EntityList<AdvanceReceipt> List
        {
            get
            {
                // The factory is cast to its concrete AdvanceReceiptFactory type to call List(),
                // which runs again on every read of this property.
                return (EntityList<AdvanceReceipt>)((AdvanceReceiptFactory)Company.Factories.AdvanceReceiptFactory).List();
            }
        }

        public AdvanceReceiptLookup(Company company)
            : base(company)
        { }
    }
}
