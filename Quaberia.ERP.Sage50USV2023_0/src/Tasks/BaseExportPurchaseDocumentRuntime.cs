/*
 * Export runtime base for purchase transactions: once the inherited connection succeeds, it also
 * gets a vendor lookup from the connected Sage company and keeps it for derived exports.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using Quaberia.ERP.Sage50USV2023_0.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Lookups;
    using Quaberia.ERP.Sage50USV2023_0.Objects;

    using Sage.Peachtree.API;

    public abstract class BaseExportPurchaseDocumentRuntime<S, Z> : BaseExportDocumentRuntime<S, Z>
        where S : Transaction
        where Z : PurchaseTransaction, new()
    {
        #region Fields

        internal VendorLookup m_VendorLookup = null;

        #endregion

        #region Finalisers

        ~BaseExportPurchaseDocumentRuntime()
        {
            m_VendorLookup = null;
        }

        #endregion

        #region Methods

        public override bool Connect()
        {
            var success = base.Connect();

            if (success)
            {
                // This runs only after base.Connect succeeds, because it reads Connection.Company;
                // a failed connect leaves m_VendorLookup null.
                m_VendorLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).VendorLookup();
            }

            return success;
        }

        #endregion
    }
}
