/*
 * Adds vendor lookup and item-based GL account defaulting on top of the shared document import
 * runtime for purchase transactions. Connect lets the base class open the company connection first
 * and only then creates the vendor lookup, so subclasses can use m_VendorLookup only after a
 * successful Connect. SetGlAccount is a helper that subclasses call while building lines: it fills
 * a line's empty account from the item's COGS account when UseItemGlAccount is set.
 */
using System;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseImportPurchaseDocumentRuntime<Z, S> : BaseImportDocumentRuntime<Z, S>
        where Z : PurchaseTransaction
        where S : Entity, ISaveableEntity
    {
        /// <summary>
        /// Stays null until Connect succeeds; a failed connection leaves it null.
        /// </summary>
        internal VendorLookup m_VendorLookup = null;

        /// <summary>
        /// The finalizer only drops the lookup reference; it closes or disposes nothing.
        /// </summary>
        ~BaseImportPurchaseDocumentRuntime()
        {
            m_VendorLookup = null;
        }

        #region BaseImportDocumentRuntime Overrides
        public override bool Connect()
        {
            // The base connection has to succeed first because the lookup is built from
            // Connection.Company.
            bool result = base.Connect();
            if (result)
                m_VendorLookup = Connection.Company.VendorLookup();
            return result;
        }
        #endregion

        #region Parameters
        public bool UseItemGlAccount { get; set; }
        #endregion

        #region Helpers
        internal void SetGlAccount(Line line, InventoryItem inventoryItem, AccountLookup accountLookup)
        {
            // Runs only when the line has no account yet, the option is on and an item was found,
            // so an account given in the input is never overwritten.
            if (String.IsNullOrEmpty(line.AccountReference) && UseItemGlAccount && inventoryItem != null)
            {
                EntityReference<Account> accountReference = null;

                // Each case casts to the concrete item class to read its COGS account.
                // Classifications not listed, such as ActivityItem and ChargeItem, leave the
                // reference null and the line unchanged.
                switch ((InventoryTypeEnum)inventoryItem.Classification)
                {
                    case InventoryTypeEnum.StockItem:
                        accountReference = ((StockItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.NonStockItem:
                        accountReference = ((NonStockItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.AssemblyItem:
                        accountReference = ((AssemblyItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.ServiceItem:
                        accountReference = ((ServiceItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.LaborItem:
                        accountReference = ((LaborItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.MasterStockItem:
                        accountReference = ((MasterStockItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.SubStockItem:
                        accountReference = ((SubStockItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.SerializedStockItem:
                        accountReference = ((SerializedStockItem)inventoryItem).COGSAccountReference;
                        break;

                    case InventoryTypeEnum.SerializedAssemblyItem:
                        accountReference = ((SerializedAssemblyItem)inventoryItem).COGSAccountReference;
                        break;
                }

                // The reference is resolved to the account's ID through the lookup, and a null ID
                // becomes an empty string.
                if (accountReference != null)
                    line.AccountReference = accountLookup.FromReference(accountReference).Id ?? String.Empty;
            }
        }
        #endregion
    }
}
