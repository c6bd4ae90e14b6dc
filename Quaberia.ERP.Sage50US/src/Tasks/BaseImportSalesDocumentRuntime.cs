/*
 * Adds customer helpers for sales document imports on top of the document import runtime. Connect
 * caches customer and sales tax code lookups from the connected company, so these lookups can only
 * be used after a successful Connect. Subclasses can build a customer account reference from a
 * name and copy an order's bill-to name and address onto a Sage contact. They can also fill a
 * line's empty GL account from the inventory item's sales account. The setting properties are
 * plain values that these helpers and subclasses read.
 */
using System;
using System.Collections.Generic;
using Sage.Peachtree.API;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;
using Customer = Quaberia.ERP.Sage50US.Objects.Customer;
using NameAndAddress = Quaberia.ERP.Sage50US.Objects.NameAndAddress;
using Contact = Sage.Peachtree.API.Contact;
using Line = Quaberia.ERP.Sage50US.Objects.Line;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Z is limited to SalesTransaction records, so the import runtime only accepts sales
    /// transaction types for this base.
    /// </summary>
    public abstract class BaseImportSalesDocumentRuntime<Z, S> : BaseImportDocumentRuntime<Z, S>
        where Z : SalesTransaction
        where S : Entity, ISaveableEntity
    {
        /// <summary>
        /// Create the customer if the customerid not found.
        /// </summary>
        public bool AutoCreateCustomers { get; set; }

        /// <summary>
        /// Automatically generate a new ID if one is not provided in the input file.
        /// </summary>
        public bool AutoGenerateAccountId { get; set; }

        /// <summary>
        /// The values to match the customer on.
        /// </summary>
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }

        /// <summary>
        /// Pick up the GL number from the inventory record if not specified in the input file.
        /// </summary>
        public bool UseItemGlAccount { get; set; }

        /// <summary>
        /// Finalizes an instance of the <see cref="BaseImportSalesDocumentRuntime{Z, S}" /> class.
        /// </summary>
        ~BaseImportSalesDocumentRuntime()
        {
            m_CustomerLookup = null;
            m_SalesTaxCodeLookup = null;
        }

        /// <summary>
        /// Connects to Sage 50 US.
        /// </summary>
        /// <returns>True if successfull, False otherwise.</returns>
        public override bool Connect()
        {
            // The lookups are created only when the base connection succeeds. If it fails, the
            // fields keep their previous values, which are null on a new instance.
            var connectionResult = base.Connect();
            if (connectionResult)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_SalesTaxCodeLookup = Connection.Company.SalesTaxCodeLookup();
            }

            return connectionResult;
        }

        /// <summary>
        /// Generates a customer account reference.
        /// Uses the first 20 characters of the name.
        /// </summary>
        /// <param name="record">The record which contains the name we will use.</param>
        /// <returns>The generated customer account reference.</returns>
        protected string AutoGenerateCustomerAccountReference(Customer record)
        {
            // A null or empty name cannot produce a reference, so this throws instead of returning
            // an empty ID.
            if (string.IsNullOrEmpty(record.Name))
            {
                throw new Exception("A Name must be provided for the customer in order to generate a customer account reference");
            }

            var name = record.Name;

            // The characters *, ? and + are removed before truncation. For example,
            // "Blue*Sky+Trading Company" becomes "BlueSkyTrading Company", which is 22 characters,
            // and is cut to "BlueSkyTrading Compa". Spaces are kept.
            if (name.Contains("*"))
            {
                name = name.Replace("*", string.Empty);
            }

            if (name.Contains("?"))
            {
                name = name.Replace("?", string.Empty);
            }

            if (name.Contains("+"))
            {
                name = name.Replace("+", string.Empty);
            }

            // Names of 20 characters or fewer are returned whole once the characters are removed.
            if (name.Length > 20)
            {
                return name.Substring(0, 20);
            }
            else
            {
                return name;
            }
        }

        protected void SetBillToContact(NameAndAddress orderContact, Contact customerContact)
        {
            // The order's name becomes the contact's company name. Only the five address lines
            // shown and the sales tax code are copied; all other contact fields are left as they
            // were.
            customerContact.CompanyName = orderContact.Name;
            customerContact.Address.Address1 = orderContact.Address.Address1;
            customerContact.Address.Address2 = orderContact.Address.Address2;
            customerContact.Address.City = orderContact.Address.City;
            customerContact.Address.State = orderContact.Address.State;
            customerContact.Address.Zip = orderContact.Address.Zip;

            // The sales tax code is set on the contact's address, next to the postal fields.
            customerContact.Address.SalesTaxCode = orderContact.Address.SalesTaxCode;
        }

        /// <summary>
        /// These are filled by Connect and set to null again in the finalizer. They are null until
        /// a connection succeeds.
        /// </summary>
        internal CustomerLookup m_CustomerLookup = null;
        internal SalesTaxCodeLookup m_SalesTaxCodeLookup = null;

        internal void SetGlAccount(Line line, InventoryItemLookupResult inventoryItemLookup, AccountLookup accountLookup)
        {
            // The line is changed only when all three hold: it has no account reference,
            // UseItemGlAccount is on, and the item lookup found an item. An account given in the
            // input file is never overwritten.
            if (string.IsNullOrEmpty(line.AccountReference) && UseItemGlAccount && inventoryItemLookup.HasValue)
            {
                // The Sage classification is cast by its numeric value, so InventoryTypeEnum must
                // keep the same numbering as Sage's classifications.
                var type = (InventoryTypeEnum)inventoryItemLookup.Value.Classification;

                EntityReference<Sage.Peachtree.API.Account> accountRef = null;

                // Each listed classification is cast to its own item type to reach
                // SalesAccountReference. Any other classification leaves accountRef null, and the
                // line is not changed.
                switch (type)
                {
                    case InventoryTypeEnum.StockItem:
                        accountRef = ((StockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.NonStockItem:
                        accountRef = ((NonStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.AssemblyItem:
                        accountRef = ((AssemblyItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.ServiceItem:
                        accountRef = ((ServiceItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.LaborItem:
                        accountRef = ((LaborItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.ActivityItem:
                        accountRef = ((ActivityItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.ChargeItem:
                        accountRef = ((ChargeItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.MasterStockItem:
                        accountRef = ((MasterStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.SubStockItem:
                        accountRef = ((SubStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.SerializedStockItem:
                        accountRef = ((SerializedStockItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                    case InventoryTypeEnum.SerializedAssemblyItem:
                        accountRef = ((SerializedAssemblyItem)inventoryItemLookup.Value).SalesAccountReference;
                        break;
                }

                if (accountRef != null)
                {
                    // The reference is turned into the account's ID. A null ID is stored as an
                    // empty string, so the line still has no account.
                    line.AccountReference = accountLookup.FromReference(accountRef).Id ?? string.Empty;
                }
            }
        }
    }
}
