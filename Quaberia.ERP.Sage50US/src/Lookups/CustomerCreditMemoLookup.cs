/*
 * Adapts the generic entity lookup to customer credit memos: Factory and List both go through the
 * company's customer credit memo factory, reached via the Company that the constructor passes to
 * the base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class CustomerCreditMemoLookup : EntityLookup<CustomerCreditMemo, CustomerCreditMemoLookupResult, CustomerCreditMemo>
    {
        internal override EntityFactoryBase<CustomerCreditMemo> Factory
        {
            get
            {
                return (EntityFactoryBase<CustomerCreditMemo>)Company.Factories.CustomerCreditMemoFactory;
            }
        }
        internal override EntityList<CustomerCreditMemo> List
        {
            get
            {
                // List() needs the concrete CustomerCreditMemoFactory type, hence the cast; it is
                // called afresh on each read of this property.
                return (EntityList<CustomerCreditMemo>)((CustomerCreditMemoFactory)Company.Factories.CustomerCreditMemoFactory).List();
            }
        }

        public CustomerCreditMemoLookup(Company company)
            : base(company)
        { }
    }
}
