/*
 * Holds the user-editable settings shared by sales document import tasks. The Category,
 * DisplayName and Description attributes group and label each option in a property grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseImportSalesDocument : BaseImportDocument
    {
        /// <summary>
        /// By default, customers and account IDs are created automatically, inventory items are
        /// not, item GL accounts are not used, and no customer match fields are selected.
        /// </summary>
        public BaseImportSalesDocument()
            : base()
        {
            AutoCreateCustomers = true;
            AutoGenerateAccountId = true;
            MatchCustomersOn = new List<MatchCustomersEnum>();
            AutoCreateInventoryItems = false;
            UseItemGlAccount = false;
        }

        #region Customer Settings
        [Category("Customer Settings")]
        [DisplayName("Auto Create Customers")]
        [Description("If you provide a customer that does not exist in Sage 50 US, then automatically create the account.")]
        public bool AutoCreateCustomers { get; set; }

        [Category("Customer Settings")]
        [DisplayName("Auto Generate Account IDs")]
        [Description("Set to true to automatically generate an ID for each record if it isn't specified in the input file.")]
        public bool AutoGenerateAccountId { get; set; }

        /// <summary>
        /// Edited through MatchCustomersOnListTypeConverter; the list starts empty rather than
        /// null, so code reading it need not check for null after construction.
        /// </summary>
        [Category("Customer Settings")]
        [DisplayName("Match Customers On")]
        [Description("Match your customers on the field(s) selected.")]
        [TypeConverter(typeof(MatchCustomersOnListTypeConverter))]
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }
        #endregion

        #region Import Settings
        [Category("Import Settings")]
        [DisplayName("Auto Create Inventory Items")]
        [Description("If you provide an inventory item reference that does not exist in Sage 50 US, then automatically create the item.")]
        public bool AutoCreateInventoryItems { get; set; }

        [Category("Import Settings")]
        [DisplayName("Use Item GL Account")]
        [Description("Set to true to pick up the GL account reference from the inventory item, if not specified in the input file.")]
        public bool UseItemGlAccount { get; set; }
        #endregion
    }
}
