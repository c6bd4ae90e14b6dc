using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Sales document import settings. Customers are created and given generated IDs by default,
    /// while inventory item creation and GL account defaulting are off.
    /// </summary>
    public abstract class BaseImportSalesDocument : BaseImportDocument
    {
        /// <summary>
        /// Create the customer if the customerid not found.
        /// </summary>
        [Category("Customer Settings"), DisplayName("Auto Create Customers"), Description("If you provide an inventory item reference that does not exist in Sage 50 US, then automatically create the item.")]
        public bool AutoCreateCustomers { get; set; }

        /// <summary>
        /// Automatically generate a new ID if one is not provided in the input file.
        /// </summary>
        [Category("Customer Settings"), DisplayName("Auto Generate Account IDs"), Description("Set to true to automatically generate an ID for each record if it isn't specified in the input file.")]
        public bool AutoGenerateAccountId { get; set; }

        /// <summary>
        /// The values to use when matching the customer.
        /// </summary>
        [Category("Customer Settings"), DisplayName("Match Customers On"), Description("Match your customers on the field(s) selected.")]
        [TypeConverter(typeof(MatchCustomersOnListTypeConverter))]
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }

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
        /// An empty match list is created rather than null, so the match settings are never missing
        /// a list.
        /// </summary>
        public BaseImportSalesDocument()
        {
            AutoCreateCustomers = true;
            AutoGenerateAccountId = true;
            MatchCustomersOn = new List<MatchCustomersEnum>();
            AutoCreateInventoryItems = false;
            UseItemGlAccount = false;
        }
    }
}
