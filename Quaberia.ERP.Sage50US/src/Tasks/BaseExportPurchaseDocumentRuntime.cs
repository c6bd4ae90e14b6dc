/*
 * Adds a vendor lookup for purchase transaction exports on top of the document export base.
 * Connect creates it only after the base connection and its four lookups succeed, so it stays null
 * on failure, and the finalizer clears it.
 */
namespace Quaberia.ERP.Sage50US.Tasks
{
    #region Refs

    using Sage.Peachtree.API;
    using Quaberia.ERP.Sage50US.Extensions;
    using Quaberia.ERP.Sage50US.Lookups;
    using Quaberia.ERP.Sage50US.Objects;

    #endregion

    public abstract class BaseExportPurchaseDocumentRuntime<S, Z> : BaseExportDocumentRuntime<S, Z>
        where S : Transaction
        where Z : PurchaseTransaction, new()
    {
        #region Constructor

        ~BaseExportPurchaseDocumentRuntime()
        {
            m_VendorLookup = null;
        }
        #endregion

        #region Methods

        public override bool Connect()
        {
            var result = base.Connect();
            if (result)
            {
                m_VendorLookup = Connection.Company.VendorLookup();
            }

            return result;
        }

        internal VendorLookup m_VendorLookup = null;
        #endregion
    }
}
