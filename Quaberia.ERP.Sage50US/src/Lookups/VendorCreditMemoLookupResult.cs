using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal class VendorCreditMemoLookupResult : LookupResult<VendorCreditMemo>
    {
        /// <summary>
        /// Credit memos are identified by ReferenceNumber, like the other transaction documents.
        /// </summary>
        internal override string GetId(VendorCreditMemo record)
        {
            return record.ReferenceNumber;
        }

        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<VendorCreditMemo> Factory
        {
            get
            {
                return Company.Factories.VendorCreditMemoFactory;
            }
        }
    }
}
