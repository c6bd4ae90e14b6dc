/*
 * Defines the "Import Purchase Orders" workflow task and the runtime that does its work. The task
 * sets its name and default success and fail XML file names, then copies its settings into a fresh
 * runtime on each run. For each record the runtime either loads an existing purchase order or
 * creates a new one. The vendor, customer, default date, reference number and default payables
 * account are applied only to new orders. Header fields are copied next, then the lines, and
 * finally the notes and terms. On an update that brings lines, the order's existing lines are
 * replaced, and unknown inventory items can be created automatically when that option is on.
 */
using System;
using System.Linq;

using Sage.Peachtree.API;

using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

using InventoryItem = Sage.Peachtree.API.InventoryItem;
using Vendor = Sage.Peachtree.API.Vendor;
using PurchaseOrder = Quaberia.ERP.Sage50US.Objects.PurchaseOrder;
using PurchaseOrderLine = Quaberia.ERP.Sage50US.Objects.PurchaseOrderLine;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("sage-50-us/import-purchase-orders.html")]
    public class ImportPurchaseOrders : BaseImportPurchaseDocument
    {
        /// <summary>
        /// Sets the task name and the default names of the success and fail output files.
        /// </summary>
        public ImportPurchaseOrders() : base()
        {
            Name = "Import Purchase Orders";
            SuccessFile.Value = "sage_50_us_import_purchase_orders_success.xml";
            FailFile.Value = "sage_50_us_import_purchase_orders_fail.xml";
        }

        /// <summary>
        /// Each run builds a new runtime from the task's current settings and returns the result of
        /// its Run.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ImportPurchaseOrdersRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
                PreventDuplicates = PreventDuplicates,
                AutoCreateInventoryItems = AutoCreateInventoryItems,
                UseItemGlAccount = UseItemGlAccount
            }.Run<ImportPurchaseOrders>(this, progress, log, input);
        }
    }

    public class ImportPurchaseOrdersRuntime : BaseImportPurchaseDocumentRuntime<PurchaseOrder, Sage.Peachtree.API.PurchaseOrder>
    {
        /// <summary>
        /// Customer and purchase-order lookups, filled only after a successful Connect.
        /// </summary>
        private CustomerLookup m_CustomerLookup = null;
        private PurchaseOrderLookup m_PurchaseOrderLookup = null;

        ~ImportPurchaseOrdersRuntime()
        {
            m_CustomerLookup = null;
            m_PurchaseOrderLookup = null;
        }

        public override bool Connect()
        {
            bool success = base.Connect();

            if (success)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_PurchaseOrderLookup = Connection.Company.PurchaseOrderLookup();
            }

            return success;
        }

        public override Sage.Peachtree.API.PurchaseOrder ProcessRecord(PurchaseOrder record)
        {
            // CreateOrUpdate gives back either an existing purchase order or a new one, and
            // IsAdded tells the two apart throughout this method.
            Sage.Peachtree.API.PurchaseOrder purchaseOrder = m_PurchaseOrderLookup.CreateOrUpdate(record);

            // Vendor and customer are resolved only for new orders. On an update the existing
            // vendor stays, and addresses and ship via are not defaulted from any vendor.
            if (purchaseOrder.IsAdded)
            {
                VendorLookupResult vendorLookupResult = m_VendorLookup.FromField("ID", record.VendorReference);
                if (vendorLookupResult.HasValue)
                {
                    Vendor vendor = vendorLookupResult.Value;
                    purchaseOrder.VendorReference = vendorLookupResult.Reference;
                    if (record.MainAddress == null)
                    {
                        // The vendor's mail-to contact, shipments contact and ship via are stored
                        // on the record, so the shared steps below apply them like supplied
                        // values.
                        record.MainAddress = vendor.MailToContact.GetNameAndAddress();
                    }
                    if (record.ShipToAddress == null)
                    {
                        record.ShipToAddress = vendor.ShipmentsContact.GetNameAndAddress();
                    }
                    if (record.ShipVia == null)
                    {
                        record.ShipVia = vendor.ShipVia;
                    }
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "VendorReference", Message = String.Format("No {0} with {1} '{2}' was found.", "vendor", "ID", record.VendorReference) });
                }

                if (!String.IsNullOrEmpty(record.CustomerReference))
                {
                    CustomerLookupResult customerLookupResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
                    if (customerLookupResult.HasValue)
                    {
                        purchaseOrder.CustomerReference = customerLookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "CustomerReference", Message = String.Format("No {0} with {1} '{2}' was found.", "customer", "ID", record.CustomerReference) });
                    }
                }
            }

            if (record.MainAddress != null)
            {
                SetNameAndAddress(purchaseOrder.MainAddress, record.MainAddress);
            }

            if (record.ShipToAddress != null)
            {
                SetNameAndAddress(purchaseOrder.ShipToAddress, record.ShipToAddress);
            }

            // Only a new order gets the current time as its default date; an update without a date
            // keeps the order's existing date.
            if (!record.Date.HasValue && purchaseOrder.IsAdded)
            {
                record.Date = System.DateTime.Now;
            }

            if (record.Date.HasValue)
            {
                purchaseOrder.Date = record.Date.Value;
            }

            // With no good-through date supplied, the order's current value is copied back onto
            // the record instead.
            if (record.GoodThroughDate.HasValue)
            {
                purchaseOrder.GoodThroughDate = record.GoodThroughDate;
            }
            else
            {
                record.GoodThroughDate = purchaseOrder.GoodThroughDate;
            }

            // The reference number is applied only to new orders, and only when no existing
            // purchase order already uses it; otherwise "Duplicate number" is logged.
            if (!string.IsNullOrEmpty(record.ReferenceNumber) && purchaseOrder.IsAdded)
            {
                var purchaseOrderLookupResult = m_PurchaseOrderLookup.FromField("ReferenceNumber", record.ReferenceNumber);
                if (purchaseOrderLookupResult.HasValue)
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "ReferenceNumber", Message = "Duplicate number" });
                }
                else
                {
                    purchaseOrder.ReferenceNumber = record.ReferenceNumber;
                }
            }

            if (record.IsDropShip.HasValue)
            {
                purchaseOrder.IsDropShip = record.IsDropShip.Value;
            }

            if (record.ShipVia != null)
            {
                purchaseOrder.ShipVia = record.ShipVia;
            }

            // Only a new order defaults to the inherited payables account; an update without an
            // account keeps the one it has.
            if (record.AccountReference == null && purchaseOrder.IsAdded)
            {
                record.AccountReference = m_PayablesAccountReference;
            }

            if (record.AccountReference != null)
            {
                AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", record.AccountReference);
                if (accountLookupResult.HasValue)
                {
                    purchaseOrder.AccountReference = accountLookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference) });
                }
            }

            // Remove existing lines if this is an update to existing purchase order and we have some to import.
            if (!purchaseOrder.IsAdded && record.PurchaseOrderLines.Count > 0)
            {
                // The lines are copied into a list first so that the loop does not walk the same
                // collection it removes lines from.
                var oldLines = purchaseOrder.PurchaseOrderLines.ToList();
                foreach (var oldLine in oldLines)
                {
                    purchaseOrder.RemoveLine(oldLine);
                }
            }

            // Lines are added in record order. On an update whose record has no lines, the
            // existing lines are left as they are.
            foreach (PurchaseOrderLine purchaseOrderLine in record.PurchaseOrderLines)
            {
                ProcessLine(purchaseOrder, purchaseOrderLine);
            }

            // The notes, print flag and terms are changed only when the record supplies them, so
            // empty fields leave the order's values alone.
            if (record.VendorNote != null)
            {
                purchaseOrder.VendorNote = record.VendorNote;
            }

            if (record.PrintVendorNoteAfterLineItems.HasValue)
            {
                purchaseOrder.PrintVendorNoteAfterLineItems = record.PrintVendorNoteAfterLineItems.Value;
            }

            if (record.InternalNote != null)
            {
                purchaseOrder.InternalNote = record.InternalNote;
            }

            if (record.TermsDescription != null)
            {
                purchaseOrder.TermsDescription = record.TermsDescription;
            }

            return purchaseOrder;
        }

        /// <summary>
        /// A line is added unless an item reference is given, no item matches it, and auto-create
        /// is off. With no reference, or a matching item, or auto-create on, the line is added. In
        /// the remaining case only an error is logged and no line is added.
        /// </summary>
        private void ProcessLine(Sage.Peachtree.API.PurchaseOrder purchaseOrder, PurchaseOrderLine purchaseOrderLine)
        {
            var hasInventoryItemReference = purchaseOrderLine.InventoryItemReference != null;
            // The lookup result is null when no item reference is given; every later use is
            // guarded by hasInventoryItemReference.
            InventoryItemLookupResult inventoryItemLookupResult = hasInventoryItemReference ? m_InventoryItemLookup.FromField("ID", purchaseOrderLine.InventoryItemReference) : null;

            if (!(hasInventoryItemReference && !inventoryItemLookupResult.HasValue) || AutoCreateInventoryItems)
            {
                Sage.Peachtree.API.PurchaseOrderLine item = purchaseOrder.AddLine();

                if (purchaseOrderLine.Quantity.HasValue)
                {
                    item.Quantity = purchaseOrderLine.Quantity.Value;
                }

                if (hasInventoryItemReference)
                {
                    if (!inventoryItemLookupResult.HasValue && AutoCreateInventoryItems)
                    {
                        // After the item is created it is looked up again, so that the entity
                        // reference and value used below come from the new item.
                        AutoCreateInventoryItem(purchaseOrderLine, false);
                        inventoryItemLookupResult = m_InventoryItemLookup.FromField("ID", purchaseOrderLine.InventoryItemReference);
                    }

                    item.InventoryItemReference = inventoryItemLookupResult.EntityReference;

                    // SetGlAccount receives the matched item and the account lookup before the
                    // line's own account reference is read further down.
                    SetGlAccount(purchaseOrderLine, inventoryItemLookupResult.Value, m_AccountLookup);
                }

                if (purchaseOrderLine.Description != null)
                {
                    item.Description = purchaseOrderLine.Description;
                }
                else if (hasInventoryItemReference)
                {
                    // A supplied description always wins. Otherwise the item is loaded through a
                    // typed reference built from the lookup's Guid, and its description is used.
                    EntityReference<InventoryItem> inventoryItemReference = EntityReference.Create<InventoryItem>(inventoryItemLookupResult.EntityReference.Guid);
                    item.Description = Connection.Company.Factories.InventoryItemFactory.Load(inventoryItemReference).Description;
                }

                if (purchaseOrderLine.AccountReference != null)
                {
                    AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", purchaseOrderLine.AccountReference);
                    if (accountLookupResult.HasValue)
                    {
                        item.AccountReference = accountLookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", purchaseOrderLine.AccountReference) });
                    }
                }

                if (purchaseOrderLine.UnitPrice.HasValue)
                {
                    item.UnitPrice = purchaseOrderLine.UnitPrice.Value;
                }

                // The amount is rounded to two places with midpoints away from zero. For example,
                // 3 × 1.335 = 4.005 becomes 4.01, where banker's rounding would give 4.00.
                item.Amount = System.Math.Round(item.UnitPrice * item.Quantity, 2, System.MidpointRounding.AwayFromZero);

                if (!string.IsNullOrEmpty(purchaseOrderLine.JobReference))
                {
                    JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", purchaseOrderLine.JobReference);
                    if (jobLookupResult.HasValue)
                    {
                        item.JobReference = jobLookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", purchaseOrderLine.JobReference) });
                    }
                }
            }
            else
            {
                // Reached only when an item reference has no match and auto-create is off.
                LogImportError(purchaseOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "InventoryItemReference", Message = String.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", purchaseOrderLine.InventoryItemReference) });
            }
        }
    }
}
