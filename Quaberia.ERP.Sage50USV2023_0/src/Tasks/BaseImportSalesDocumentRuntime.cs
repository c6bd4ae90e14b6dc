/*
 * Extends the shared document import runtime for sales transactions with customer and sales tax
 * code lookups, plus helpers that subclasses call while building a Sage document. Connect opens
 * the base connection and then creates both lookups, so they exist only after a successful
 * Connect. The helpers derive a customer ID from a name, copy an order address onto a Sage
 * contact, and fill a line's empty GL account from the item's sales account when UseItemGlAccount
 * is set.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage.Peachtree.API;
using NameAndAddress = Quaberia.ERP.Sage50USV2023_0.Objects.NameAndAddress;
using Contact = Sage.Peachtree.API.Contact;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseImportSalesDocumentRuntime<Z, S> : BaseImportDocumentRuntime<Z, S>
        where Z : SalesTransaction
        where S : Entity, ISaveableEntity
    {
        /// <summary>
        /// Both lookups stay null until Connect succeeds.
        /// </summary>
        internal CustomerLookup m_CustomerLookup = null;
        internal SalesTaxCodeLookup m_SalesTaxCodeLookup = null;

        /// <summary>
        /// The finalizer only drops the lookup references; nothing is disposed.
        /// </summary>
        ~BaseImportSalesDocumentRuntime()
        {
            m_CustomerLookup = null;
            m_SalesTaxCodeLookup = null;
        }

        #region BaseImportDocumentRuntime Overrides
        public override bool Connect()
        {
            // The lookups are created from Connection.Company, so the base connection has to be
            // open first.
            bool result = base.Connect();
            if (result)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_SalesTaxCodeLookup = Connection.Company.SalesTaxCodeLookup();
            }
            return result;
        }
        #endregion

        #region Parameters
        public bool AutoCreateCustomers { get; set; }
        public bool AutoGenerateAccountId { get; set; }
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }
        public bool UseItemGlAccount { get; set; }
        #endregion

        #region Help Methods
        /// <summary>
        /// Throws when Name is empty. Removes every *, ? and + and cuts the result to at most 20
        /// characters; all other characters, including spaces, are kept. Example: "Acme*
        /// Tools+Supplies Ltd?" becomes "Acme ToolsSupplies Ltd" (22 characters), which is returned
        /// as "Acme ToolsSupplies L".
        /// </summary>
        protected string AutoGenerateCustomerAccountReference(Objects.Customer record)
        {
            if (String.IsNullOrEmpty(record.Name))
                throw new Exception("A Name must be provided for the customer in order to generate a customer account reference");

            String result = record.Name;

            // The Contains checks only avoid needless Replace calls; the result is the same
            // without them. A name made only of these characters yields an empty string.
            if (result.Contains("*"))
                result = result.Replace("*", String.Empty);

            if (result.Contains("?"))
                result = result.Replace("?", String.Empty);

            if (result.Contains("+"))
                result = result.Replace("+", String.Empty);

            // Names that agree in their first 20 kept characters yield the same ID.
            if (result.Length > 20)
                return result.Substring(0, 20);

            return result;
        }

        /// <summary>
        /// Copies the order's name into CompanyName and its address lines and sales tax code onto
        /// the customer contact; other contact fields keep their values.
        /// </summary>
        protected void SetBillToContact(NameAndAddress orderContact, Contact customerContact)
        {
            customerContact.CompanyName = orderContact.Name;
            customerContact.Address.Address1 = orderContact.Address.Address1;
            customerContact.Address.Address2 = orderContact.Address.Address2;
            customerContact.Address.City = orderContact.Address.City;
            customerContact.Address.State = orderContact.Address.State;
            customerContact.Address.Zip = orderContact.Address.Zip;
            customerContact.Address.SalesTaxCode = orderContact.Address.SalesTaxCode;
        }

        internal void SetGlAccount(Line line, InventoryItemLookupResult inventoryItemLookup, AccountLookup accountLookup)
        {
            // Fills only an empty line account, and only when the option is on and the item lookup
            // found an item, so accounts from the input are never overwritten.
            if (String.IsNullOrEmpty(line.AccountReference) && UseItemGlAccount && inventoryItemLookup.HasValue)
            {
                EntityReference<Account> accountReference = null;

                // Reads the item's sales account through a cast to its concrete class. Unlike the
                // purchase version, this also covers ActivityItem and ChargeItem; any other
                // classification leaves the line unchanged.
                switch ((InventoryTypeEnum)inventoryItemLookup.Value.Classification)
                {
                    case InventoryTypeEnum.StockItem:
                        accountReference = ((StockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.NonStockItem:
                        accountReference = ((NonStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.AssemblyItem:
                        accountReference = ((AssemblyItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.ServiceItem:
                        accountReference = ((ServiceItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.LaborItem:
                        accountReference = ((LaborItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.ActivityItem:
                        accountReference = ((ActivityItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.ChargeItem:
                        accountReference = ((ChargeItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.MasterStockItem:
                        accountReference = ((MasterStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.SubStockItem:
                        accountReference = ((SubStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.SerializedStockItem:
                        accountReference = ((SerializedStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;

                    case InventoryTypeEnum.SerializedAssemblyItem:
                        accountReference = ((SerializedAssemblyItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                }

                // A null account ID becomes an empty string rather than null.
                if (accountReference != null)
                    line.AccountReference = accountLookup.FromReference(accountReference).Id ?? String.Empty;
            }
        }
        #endregion
    }
}
