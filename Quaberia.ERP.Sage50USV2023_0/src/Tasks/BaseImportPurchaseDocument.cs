/*
 * Adds two purchase-import switches on top of the document import base. Both appear under Import
 * Settings in the property grid and both start off on a new task, while the inherited Prevent
 * Reprocessing flag stays on.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using System.ComponentModel;
    using System.Linq;

    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects;

    using Interop.PeachwServer;

    using Sage.Peachtree.API;
    using Sage.Peachtree.API.Collections.Generic;

    public abstract class BaseImportPurchaseDocument : BaseImportDocument
    {
        #region Properties

        /// <summary>
        /// Turns on auto-creation of missing inventory items for purchase imports.
        /// </summary>
        [Category("Import Settings"), DisplayName("Auto Create Inventory Items"), Description("If you provide a customer that does not exist in Sage 50 US, then automatically create the account.")]
        public bool AutoCreateInventoryItems { get; set; }

        [Category("Import Settings"), DisplayName("Use Item GL Account"), Description("Set to true to pick up the GL account reference from the inventory item, if not specified in the input file.")]
        public bool UseItemGlAccount { get; set; }

        #endregion

        #region Constructors

        public BaseImportPurchaseDocument()
        {
            // The base constructor has already set PreventDuplicates to true before these two
            // lines run, so only these switches start false.
            AutoCreateInventoryItems = false;
            UseItemGlAccount = false;
        }

        #endregion
    }
}
