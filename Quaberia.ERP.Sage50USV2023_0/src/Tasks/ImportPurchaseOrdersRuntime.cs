/*
 * Maps one imported purchase order onto a Sage 50 purchase order, creating it or updating the one
 * found through the purchase order lookup. Connect must succeed before ProcessRecord, because it
 * builds the customer and purchase order lookups that ProcessRecord reads. ProcessRecord first
 * fills gaps in the imported record from the matched vendor, then copies each field that has a
 * value onto the Sage record, and ProcessLine adds one Sage line per imported line. Vendor and
 * customer linking, the duplicate reference check and the date and account defaults apply only to
 * new orders. Problems are logged with LogImportError and processing carries on.
 */
using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using PurchaseOrder = Quaberia.ERP.Sage50USV2023_0.Objects.PurchaseOrder;
using PurchaseOrderLine = Quaberia.ERP.Sage50USV2023_0.Objects.PurchaseOrderLine;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Turns Quaberia PurchaseOrder records into Sage.Peachtree.API.PurchaseOrder objects, which
    /// ProcessRecord returns to its caller.
    /// </summary>
    public class ImportPurchaseOrdersRuntime : BaseImportPurchaseDocumentRuntime<PurchaseOrder, Sage.Peachtree.API.PurchaseOrder>
    {
        /// <summary>
        /// Null until Connect succeeds; used only to resolve the optional customer on new orders.
        /// </summary>
        private CustomerLookup m_CustomerLookup;
        /// <summary>
        /// Null until Connect succeeds; CreateOrUpdate on it yields the Sage order, and a FromField
        /// lookup on ReferenceNumber finds duplicate numbers.
        /// </summary>
        private PurchaseOrderLookup m_PurchaseOrderLookup;

        ~ImportPurchaseOrdersRuntime()
        {
            m_CustomerLookup = null;
            m_PurchaseOrderLookup = null;
        }

        public override bool Connect()
        {
            var result = base.Connect();

            // The lookups are read from the connected company, so they are built only after the
            // base connection succeeds; on failure the fields stay null and false is passed on.
            if (result)
            {
                m_CustomerLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).CustomerLookup();
                m_PurchaseOrderLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).PurchaseOrderLookup();
            }

            return result;
        }

        /// <summary>
        /// Returns the Sage order with the imported values applied; this method itself does not
        /// call Save. Vendor defaults are written into record rather than sageRecord, so the later
        /// null checks that copy MainAddress, ShipToAddress and ShipVia onto sageRecord pick them
        /// up.
        /// </summary>
        public override Sage.Peachtree.API.PurchaseOrder ProcessRecord(PurchaseOrder record)
        {
            var sageRecord = m_PurchaseOrderLookup.CreateOrUpdate(record);

            // Tie up vendor
            if (sageRecord.IsAdded)
            {
                // The vendor is matched on its ID field; a miss logs an error and leaves the new
                // order with no vendor and with none of the vendor defaults below.
                var vendorLookupResult = m_VendorLookup.FromField("ID", record.VendorReference);

                if (vendorLookupResult.HasValue)
                {
                    var vendor = vendorLookupResult.Value;
                    sageRecord.VendorReference = vendorLookupResult.Reference;

                    // We must have a MainAddress
                    if (record.MainAddress == null) 
                    {
                        record.MainAddress = vendor.MailToContact.GetNameAndAddress();
                    }

                    // We must have a ShipToAddress
                    if (record.ShipToAddress == null) 
                    {
                        record.ShipToAddress = vendor.ShipmentsContact.GetNameAndAddress();
                    }

                    // We must have a ShipVia
                    if (record.ShipVia == null)
                    {
                        record.ShipVia = vendor.ShipVia;
                    }
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "VendorReference",
                        Message = $"No {"vendor"} with {"ID"} '{record.VendorReference}' was found."
                    });
                }

                // The customer is optional: a null or empty CustomerReference skips the lookup,
                // and a miss only logs an error.
                if (!string.IsNullOrEmpty(record.CustomerReference))
                {
                    var lookupResult = m_CustomerLookup.FromField("ID", record.CustomerReference);

                    if (lookupResult.HasValue)
                    {
                        sageRecord.CustomerReference = lookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(record, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "CustomerReference",
                            Message = $"No {"customer"} with {"ID"} '{record.CustomerReference}' was found."
                        });
                    }
                }
            }

            // Runs for new and updated orders alike; on an update only addresses supplied by the
            // import overwrite Sage's, because vendor defaults are filled in only for new orders.
            if (record.MainAddress != null)
            {
                SetNameAndAddress(sageRecord.MainAddress, record.MainAddress);
            }

            if (record.ShipToAddress != null)
            {
                SetNameAndAddress(sageRecord.ShipToAddress, record.ShipToAddress);
            }

            // Only new orders default to the current date; an update with no Date keeps the date
            // already on the Sage order.
            if (!record.Date.HasValue && sageRecord.IsAdded)
            {
                record.Date = DateTime.Now;
            }

            if (record.Date.HasValue)
            {
                sageRecord.Date = record.Date.Value;
            }

            // When no GoodThroughDate is imported, the value Sage holds is copied back into
            // record, so both records end up with the same date.
            if (record.GoodThroughDate.HasValue)
            {
                sageRecord.GoodThroughDate = record.GoodThroughDate;
            }
            else
            {
                record.GoodThroughDate = sageRecord.GoodThroughDate;
            }

            // The duplicate check runs only for new orders; if another order already has the
            // number, an error is logged and sageRecord.ReferenceNumber is left untouched.
            if (!string.IsNullOrEmpty(record.ReferenceNumber) && sageRecord.IsAdded)
            {
                var lookupResult = m_PurchaseOrderLookup.FromField("ReferenceNumber", record.ReferenceNumber);

                if (lookupResult.HasValue)
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "ReferenceNumber",
                        Message = "Duplicate number"
                    });
                }
                else
                {
                    sageRecord.ReferenceNumber = record.ReferenceNumber;
                }

            }

            if (record.IsDropShip.HasValue)
            {
                sageRecord.IsDropShip = (bool)record.IsDropShip;
            }

            if (record.ShipVia != null)
            {
                sageRecord.ShipVia = record.ShipVia;
            }

            // New orders with no AccountReference get m_PayablesAccountReference; updates without
            // one keep their current account, because the lookup below is then skipped.
            if (record.AccountReference == null && sageRecord.IsAdded)
            {
                record.AccountReference = m_PayablesAccountReference;
            }

            if (record.AccountReference != null)
            {
                var lookupResult = m_AccountLookup.FromField("ID", record.AccountReference);

                if (lookupResult.HasValue)
                {
                    sageRecord.AccountReference = lookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "AccountReference",
                        Message = $"No {"account"} with {"ID"} '{record.AccountReference}' was found."
                    });
                }
            }

            // If updating, then remove existing lines first
            if (!sageRecord.IsAdded && record.PurchaseOrderLines.Count > 0)
            {
                // ToList copies the lines first so that RemoveLine does not change the collection
                // being walked. Lines are cleared only when the import brings at least one line;
                // an update with zero lines keeps its existing lines.
                foreach (Sage.Peachtree.API.PurchaseOrderLine line in sageRecord.PurchaseOrderLines.ToList<Sage.Peachtree.API.PurchaseOrderLine>())
                {
                    sageRecord.RemoveLine(line);
                }
            }

            // Lines are added in input order; a failing line is logged on its own and does not
            // stop the rest.
            foreach (var line in record.PurchaseOrderLines)
            {
                ProcessLine(sageRecord, line);
            }

            if (record.VendorNote != null)
            {
                sageRecord.VendorNote = record.VendorNote;
            }

            if (record.PrintVendorNoteAfterLineItems.HasValue)
            {
                sageRecord.PrintVendorNoteAfterLineItems = (bool)record.PrintVendorNoteAfterLineItems;
            }

            if (record.InternalNote != null)
            {
                sageRecord.InternalNote = record.InternalNote;
            }

            if (record.TermsDescription != null)
            {
                sageRecord.TermsDescription = record.TermsDescription;
            }

            return sageRecord;
        }

        /// <summary>
        /// Adds one Sage line for purchaseOrderLine. A line with no InventoryItemReference is
        /// always added, without an item; one with a reference is added only when the item exists
        /// or AutoCreateInventoryItems is on, otherwise an error is logged and nothing is added.
        /// </summary>
        private void ProcessLine(Sage.Peachtree.API.PurchaseOrder purchaseOrder, PurchaseOrderLine purchaseOrderLine)
        {
            var hasInventoryItemReference = purchaseOrderLine.InventoryItemReference != null;
            // No lookup is made without a reference, so inventoryItemLookupResult is null then and
            // is read only on paths guarded by hasInventoryItemReference.
            var inventoryItemLookupResult = hasInventoryItemReference ? m_InventoryItemLookup.FromField("ID", purchaseOrderLine.InventoryItemReference) : null;

            if (!hasInventoryItemReference || (inventoryItemLookupResult.HasValue || AutoCreateInventoryItems))
            {
                var pol = purchaseOrder.AddLine();

                if (purchaseOrderLine.Quantity.HasValue)
                {
                    pol.Quantity = (decimal)purchaseOrderLine.Quantity;
                }

                if (hasInventoryItemReference)
                {
                    // The item is created first and then looked up again by the same ID, so the
                    // line takes the new item's reference.
                    if (!inventoryItemLookupResult.HasValue && AutoCreateInventoryItems)
                    {
                        AutoCreateInventoryItem(purchaseOrderLine, false);
                        inventoryItemLookupResult = m_InventoryItemLookup.FromField("ID", purchaseOrderLine.InventoryItemReference);
                    }

                    pol.InventoryItemReference = inventoryItemLookupResult.EntityReference;
                    SetGlAccount(purchaseOrderLine, inventoryItemLookupResult.Value, m_AccountLookup);
                }

                if (purchaseOrderLine.Description != null)
                {
                    pol.Description = purchaseOrderLine.Description;
                }
                else if (hasInventoryItemReference)
                {
                    // With no imported Description, the line uses the description of the item
                    // loaded from Sage by its Guid; a line with neither an item nor a Description
                    // keeps whatever description Sage gave it.
                    var ir = Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemLookupResult.EntityReference.Guid);
                    pol.Description = ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.InventoryItemFactory.Load(ir).Description;
                }

                if (purchaseOrderLine.AccountReference != null)
                {
                    var lookupResult = m_AccountLookup.FromField("ID", purchaseOrderLine.AccountReference);

                    if (lookupResult.HasValue)
                    {
                        pol.AccountReference = lookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseOrderLine, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "AccountReference",
                            Message = $"No {"account"} with {"ID"} '{purchaseOrderLine.AccountReference}' was found."
                        });
                    }
                }

                if (purchaseOrderLine.UnitPrice.HasValue)
                {
                    pol.UnitPrice = (decimal)purchaseOrderLine.UnitPrice;
                }

                // Amount is computed from the UnitPrice and Quantity the Sage line holds at this
                // point and rounded to cents with halves away from zero, so it must follow the
                // assignments above; for example 3 × 1.125 = 3.375 becomes 3.38.
                pol.Amount = Math.Round(pol.UnitPrice * pol.Quantity, 2, MidpointRounding.AwayFromZero);

                if (!String.IsNullOrEmpty(purchaseOrderLine.JobReference))
                {
                    var lookupResult = m_JobLookup.FromField("ID", purchaseOrderLine.JobReference);

                    if (lookupResult.HasValue)
                    {
                        pol.JobReference = lookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseOrderLine, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "JobReference",
                            Message = $"No {"job"} with {"ID"} '{purchaseOrderLine.JobReference}' was found."
                        });
                    }
                }
            }
            else
            {
                // The error names the item ID that was not found, and no line is added to the
                // order for it.
                LogImportError(purchaseOrderLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "InventoryItemReference",
                    Message = $"No {"inventory item"} with {"ID"} '{purchaseOrderLine.InventoryItemReference}' was found."
                });
            }
        }
    }
}
