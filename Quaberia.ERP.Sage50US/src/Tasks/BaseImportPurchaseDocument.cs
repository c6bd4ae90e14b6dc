using System.ComponentModel;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Purchase document import settings. Both inventory options are off by default, so missing
    /// items are not created and the GL account is not defaulted.
    /// </summary>
    public abstract class BaseImportPurchaseDocument : BaseImportDocument
    {
        /// <summary>
        /// Create the inventory item if it doesn't exist.
        /// </summary>
        [Category("Import Settings"), DisplayName("Auto Create Inventory Items"), Description("If you provide a customer that does not exist in Sage 50 US, then automatically create the account.")]
        public bool AutoCreateInventoryItems { get; set; }

        /// <summary>
        /// Pick up the GL number from the inventory record if not specified in the input file.
        /// </summary>
        [Category("Import Settings"), DisplayName("Use Item GL Account"), Description("Set to true to pick up the GL account reference from the inventory item, if not specified in the input file.")]
        public bool UseItemGlAccount { get; set; }

        /// <summary>
        /// The assignments repeat the bool defaults but keep the defaults visible in one place.
        /// </summary>
        public BaseImportPurchaseDocument()
        {
            AutoCreateInventoryItems = false;
            UseItemGlAccount = false;
        }
    }
}
