using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;
using Quaberia.ERP.Sage50USV2023_0;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0 .Lookups
{
    /// <summary>
    /// Provides a method of looking up records to return their IDs.
    /// Does not require a list of IDs, as it takes them direct from the list provided by the Peachtree API.
    /// </summary>
    class AdvanceReceiptLookup : EntityLookup<AdvanceReceipt, AdvanceReceiptLookupResult, AdvanceReceipt>
    {
        public AdvanceReceiptLookup(Company company)
            : base(company)
        {
        }

        /// <summary>
        /// Static, but needs to be retrieved from the Company object
        /// </summary>
        internal override EntityFactoryBase<AdvanceReceipt> Factory
        {
            get { return Company.Factories.AdvanceReceiptFactory; }
        }

        internal override EntityList<AdvanceReceipt> List
        {
            get { return Company.Factories.AdvanceReceiptFactory.List(); }
        }
    }

    /// <summary>
    /// Advance receipts are keyed by ReferenceNumber, not by ID.
    /// </summary>
    class AdvanceReceiptLookupResult : LookupResult<AdvanceReceipt>
    {

        internal override string GetId(AdvanceReceipt record)
        {
            // No ID for this record, so we'll have to do this (http://accounting.swdev.sage.com/Help/HelpFile_2014/api/html/P_Sage_Peachtree_API_AdvanceReceipt_ID.htm)
            return record.ReferenceNumber;
        }

        internal override EntityFactoryBase<AdvanceReceipt> Factory
        {
            get { return Company.Factories.AdvanceReceiptFactory; }
        }

    }
}
