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
    class CustomerCreditMemoLookup : EntityLookup<CustomerCreditMemo, CustomerCreditMemoLookupResult, CustomerCreditMemo>
    {
        /// <summary>
        /// Looks up customer credit memos, reading records from the credit memo factory of the
        /// given company.
        /// </summary>
        public CustomerCreditMemoLookup(Company company)
            : base(company)
        {
        }

        /// <summary>
        /// Static, but needs to be retrieved from the Company object
        /// </summary>
        internal override EntityFactoryBase<CustomerCreditMemo> Factory
        {
            get { return Company.Factories.CustomerCreditMemoFactory; }
        }

        internal override EntityList<CustomerCreditMemo> List
        {
            get { return Company.Factories.CustomerCreditMemoFactory.List(); }
        }
    }

    class CustomerCreditMemoLookupResult : LookupResult<CustomerCreditMemo>
    {

        /// <summary>
        /// Credit memos are keyed by ReferenceNumber, so the lookup assumes reference numbers are
        /// unique among credit memos.
        /// </summary>
        internal override string GetId(CustomerCreditMemo record)
        {
            return record.ReferenceNumber;
        }

        internal override EntityFactoryBase<CustomerCreditMemo> Factory
        {
            get { return Company.Factories.CustomerCreditMemoFactory; }
        }

    }
}
