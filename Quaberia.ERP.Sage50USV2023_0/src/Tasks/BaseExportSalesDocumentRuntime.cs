/*
 * Export runtime base for sales transactions, shaped like the purchase variant: after a successful
 * inherited connection it gets a customer lookup from the Sage company and keeps it in
 * m_CustomerLookup for derived exports.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Helpers;
    using Quaberia.ERP.Sage50USV2023_0.Lookups;
    using Quaberia.ERP.Sage50USV2023_0.Objects;

    using Sage.Peachtree.API;

    public abstract class BaseExportSalesDocumentRuntime<S, Z> : BaseExportDocumentRuntime<S, Z>
        where S : Transaction
        where Z : SalesTransaction, new()
    {
        #region Fields

        internal CustomerLookup m_CustomerLookup = null;

        #endregion

        #region Finalisers

        ~BaseExportSalesDocumentRuntime()
        {
            m_CustomerLookup = null;
        }

        #endregion

        #region Methods

        public override bool Connect()
        {
            var success = base.Connect();

            if (success)
            {
                // This is skipped when base.Connect fails, so the field stays null and must not be
                // used before a successful connect.
                m_CustomerLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).CustomerLookup();
            }

            return success;
        }

        #endregion
    }
}
