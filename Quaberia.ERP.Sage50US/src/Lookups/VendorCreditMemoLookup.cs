using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Lookup for vendor credit memos through the company's credit memo factory. It only finds
    /// memos and has no create-or-update method.
    /// </summary>
    internal class VendorCreditMemoLookup : EntityLookup<VendorCreditMemo, VendorCreditMemoLookupResult, Sage.Peachtree.API.VendorCreditMemo>
    {
        public VendorCreditMemoLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<VendorCreditMemo> Factory
        {
            get
            {
                return Company.Factories.VendorCreditMemoFactory;
            }
        }

        internal override EntityList<VendorCreditMemo> List
        {
            get
            {
                return Company.Factories.VendorCreditMemoFactory.List();
            }
        }
    }

}
