/*
 * Base for sales-document export runtimes: on top of the base export connection, it gets a
 * customer lookup from the connected company, for derived exporters to use while reading sales
 * transactions.
 */
using System.Data.Common;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

using Sage.Peachtree.API;

using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects;

using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseExportSalesDocumentRuntime<S, Z> : BaseExportDocumentRuntime<S, Z>
        where S : Sage.Peachtree.API.Transaction
        where Z : Objects.SalesTransaction, new()
    {
        #region Destructor

        ~BaseExportSalesDocumentRuntime()
        {
            this.m_CustomerLookup = null;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The customer lookup is created only when the base connection succeeds; on failure it
        /// stays null and false is passed back to the caller.
        /// </summary>
        public override bool Connect()
        {
            bool ret = base.Connect();

            if (ret)
            {
                this.m_CustomerLookup = this.Connection.Company.CustomerLookup();
            }

            return ret;
        }

        #endregion

        #region Internal Declarations
        internal CustomerLookup m_CustomerLookup = null;
        #endregion
    }
}
