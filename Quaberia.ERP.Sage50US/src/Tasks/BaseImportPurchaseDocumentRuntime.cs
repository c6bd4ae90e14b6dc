/*
 * Base for importing purchase documents. On connect it adds a vendor lookup to the document-import
 * lookups, and it can fill a line's empty GL account with the cost-of-goods-sold account of the
 * line's inventory item when UseItemGlAccount is on.
 */
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Extensions;

using Sage.Peachtree.API;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseImportPurchaseDocumentRuntime<Z, S> : BaseImportDocumentRuntime<Z, S>
        where Z : Objects.PurchaseTransaction
        where S : Entity, ISaveableEntity
    {
        #region Destructor

        ~BaseImportPurchaseDocumentRuntime()
        {
            this.m_VendorLookup = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// When on, SetGlAccount fills lines that have no account with the item's COGS account.
        /// </summary>
        public bool UseItemGlAccount { get; set; }

        #endregion

        #region Constructors

        public override bool Connect()
        {
            bool ret = base.Connect();

            if (ret)
            {
                this.m_VendorLookup = this.Connection.Company.VendorLookup();
            }

            return ret;
        }

        #endregion

        #region Internal Declarations

        internal VendorLookup m_VendorLookup = null;

        #endregion

        #region GL Account

        /// <summary>
        /// Changes line.AccountReference only when it is null or empty, UseItemGlAccount is on and
        /// an item is given. An account already set on the line is never replaced.
        /// </summary>
        internal void SetGlAccount(Objects.Line line, Sage.Peachtree.API.InventoryItem inventoryItem, AccountLookup accountLookup)
        {
            if (string.IsNullOrEmpty(line.AccountReference) && this.UseItemGlAccount && inventoryItem != null)
            {
                // The classification selects the concrete item type to cast to, because
                // COGSAccountReference is read from each subtype.
                InventoryTypeEnum classification = (InventoryTypeEnum)inventoryItem.Classification;
                EntityReference<Sage.Peachtree.API.Account> accountRef = null;

                // A classification not listed here leaves accountRef null, and the line keeps its
                // empty account.
                switch (classification)
                {
                    case InventoryTypeEnum.AssemblyItem:
                        accountRef = ((AssemblyItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.LaborItem:
                        accountRef = ((LaborItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.MasterStockItem:
                        accountRef = ((MasterStockItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.NonStockItem:
                        accountRef = ((NonStockItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.SerializedAssemblyItem:
                        accountRef = ((SerializedAssemblyItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.SerializedStockItem:
                        accountRef = ((SerializedStockItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.ServiceItem:
                        accountRef = ((ServiceItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.StockItem:
                        accountRef = ((StockItem)inventoryItem).COGSAccountReference;
                        break;
                    case InventoryTypeEnum.SubStockItem:
                        accountRef = ((SubStockItem)inventoryItem).COGSAccountReference;
                        break;
                }

                // The entity reference is turned into the account's ID through the lookup that was
                // passed in, so the line holds the account ID.
                if (accountRef != null)
                {
                    line.AccountReference = accountLookup.FromReference(accountRef).Id;
                }
            }
        }

        #endregion
    }
}
