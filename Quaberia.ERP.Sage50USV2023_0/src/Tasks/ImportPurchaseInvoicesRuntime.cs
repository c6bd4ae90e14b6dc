/*
 * Imports purchase invoices into Sage 50 US, one input record at a time. Connect adds customer,
 * invoice and purchase order lookups to the base connection, and ProcessRecord uses them, so
 * ProcessRecord must follow a Connect that returned true. ProcessRecord fetches or creates the
 * invoice and fills its header fields, using vendor, payables-terms and payables-account defaults
 * for new invoices. It then adds free purchase lines and lines applied against one resolved
 * purchase order. Failed lookups go to LogImportError against the record or line, and the
 * remaining fields are still processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Members used here but not declared here (m_VendorLookup, m_AccountLookup,
    /// m_InventoryItemLookup, m_JobLookup, m_PayablesAccountReference, AutoCreateInventoryItems,
    /// SetGlAccount, LogImportError) are inherited from the generic base, which is typed to map
    /// Objects.PurchaseInvoice records onto Sage PurchaseInvoice entities.
    /// </summary>
    public class ImportPurchaseInvoicesRuntime : BaseImportPurchaseDocumentRuntime<Objects.PurchaseInvoice, Sage.Peachtree.API.PurchaseInvoice>
    {
        /// <summary>
        /// When true, an order line with an explicit Quantity goes to the first matching purchase
        /// order line whatever its open quantity. When false, a line whose quantity exceeds the
        /// open quantity of every matching line is rejected.
        /// </summary>
        public bool AllowOverReceiving { get; set; }

        /// <summary>
        /// These stay null until Connect succeeds, and ProcessRecord uses all three without a null
        /// check.
        /// </summary>
        private Lookups.CustomerLookup m_CustomerLookup;
        private Lookups.PurchaseInvoiceLookup m_PurchaseInvoiceLookup;
        private Lookups.PurchaseOrderLookup m_PurchaseOrderLookup;

        /// <summary>
        /// Only drops the three lookup references and releases nothing else.
        /// </summary>
        ~ImportPurchaseInvoicesRuntime()
        {
            m_CustomerLookup = null;
            m_PurchaseInvoiceLookup = null;
            m_PurchaseOrderLookup = null;
        }

        /// <summary>
        /// The lookups are built from Connection.Company only when the base connection succeeds, so
        /// a false result leaves them null.
        /// </summary>
        public override bool Connect()
        {
            var ok = base.Connect();
            if (ok)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_PurchaseInvoiceLookup = Connection.Company.PurchaseInvoiceLookup();
                m_PurchaseOrderLookup = Connection.Company.PurchaseOrderLookup();
            }
            return ok;
        }

        /// <summary>
        /// A field is copied only when the record supplies it. Defaults are filled in only for a
        /// new invoice, and several are written back into the record so it shows the values
        /// actually used.
        /// </summary>
        public override Sage.Peachtree.API.PurchaseInvoice ProcessRecord(Objects.PurchaseInvoice record)
        {
            // The code treats IsAdded as marking a new invoice. When it is false, the invoice
            // already exists and only the supplied fields and the supplied kinds of lines are
            // replaced.
            var purchaseInvoice = m_PurchaseInvoiceLookup.CreateOrUpdate(record);

            if (purchaseInvoice.IsAdded)
            {
                // Vendor and customer are set only on new invoices, so an existing invoice keeps
                // its vendor. The vendor's shipments contact and ShipVia fill gaps in the record
                // before the generic copies further down apply them.
                var vendorResult = m_VendorLookup.FromField("ID", record.VendorReference);
                if (vendorResult.HasValue)
                {
                    var vendor = vendorResult.Value;
                    purchaseInvoice.VendorReference = vendorResult.Reference;

                    if (record.ShipToAddress == null)
                        record.ShipToAddress = vendor.ShipmentsContact.GetNameAndAddress();

                    if (record.ShipVia == null)
                    {
                        record.ShipVia = vendor.ShipVia;
                    }
                    
                }
                else
                {
                    // The invoice is still built, but without a vendor reference.
                    LogImportError(record, new Objects.ImportMessage
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "VendorReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "vendor", "ID", record.VendorReference)
                    });
                }

                // A customer is optional; a null or empty reference skips the lookup.
                if (!string.IsNullOrEmpty(record.CustomerReference))
                {
                    var customerResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
                    if (customerResult.HasValue)
                    {
                        purchaseInvoice.CustomerReference = customerResult.Reference;
                    }
                    else
                    {
                        LogImportError(record, new Objects.ImportMessage
                        {
                            Type = Objects.ImportMessageTypeEnum.Error,
                            Field = "CustomerReference",
                            Message = string.Format("No {0} with {1} '{2}' was found.", "customer", "ID", record.CustomerReference)
                        });
                    }
                }

            }
            
            // This applies to new and existing invoices alike, with the address taken from the
            // record or from the vendor default set above.
            if (record.ShipToAddress != null)
            {
                SetNameAndAddress(purchaseInvoice.ShipToAddress, record.ShipToAddress);
            }

            // A new invoice with no date gets the current local time. An existing invoice keeps
            // its date unless the record gives one.
            if (!record.Date.HasValue && purchaseInvoice.IsAdded)
            {
                record.Date = DateTime.Now;
            }

            if (record.Date.HasValue)
            {
                purchaseInvoice.Date = record.Date.Value;
            }

            // A due date is derived only for a new invoice that has none yet and gets none from
            // the record. It is Date plus the company's default payables DueDays, so DueDays 30
            // puts it 30 days after the invoice date.
            if (purchaseInvoice.IsAdded)
            {
                if (!purchaseInvoice.DateDue.HasValue )
                {
                    if (!record.DateDue.HasValue)
                    {
                        record.DateDue = purchaseInvoice.Date.AddDays(Connection.Company.Defaults.Payables.Terms.DueDays);
                    }
                }
            }

            // Either pushes the record's due date onto the invoice or copies the invoice's current
            // due date back into the record, so both agree afterwards.
            if (record.DateDue.HasValue)
            {
                purchaseInvoice.DateDue = record.DateDue;
            }
            else
            {
                record.DateDue = purchaseInvoice.DateDue;
            }

            // A reference number is set only on new invoices. If an invoice already carries that
            // number, "Duplicate number" is logged and the number is left unset, while the rest of
            // the record still proceeds.
            if (!string.IsNullOrEmpty(record.ReferenceNumber) && purchaseInvoice.IsAdded)
            {
                var result = m_PurchaseInvoiceLookup.FromField("ReferenceNumber", record.ReferenceNumber);
                if (result.HasValue)
                {
                    LogImportError(record, new Objects.ImportMessage
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "ReferenceNumber",
                        Message = string.Format("Duplicate number")
                    });
                }
                else
                {
                    purchaseInvoice.ReferenceNumber = record.ReferenceNumber;
                }
            }

            if (record.DropShip.HasValue)
            {
                purchaseInvoice.DropShip = record.DropShip.Value;
            }

            // Sage holds WaitingForBill as a short, so true becomes 1 and false becomes 0.
            if (record.WaitingForBill.HasValue)
            {
                purchaseInvoice.WaitingForBill = (short)(record.WaitingForBill.Value ? 1 : 0);
            }

            if (!string.IsNullOrEmpty(record.CustomerSalesOrderNumber))
            {
                purchaseInvoice.CustomerSalesOrderNumber = record.CustomerSalesOrderNumber;
            }

            if(record.ShipVia != null)
            {
                purchaseInvoice.ShipVia = record.ShipVia;
            }


            // A new invoice without an account falls back to the payables account held by the base
            // class. An existing invoice keeps its account unless the record names one.
            if (record.AccountReference == null && purchaseInvoice.IsAdded)
            {
                record.AccountReference = m_PayablesAccountReference;
            }

            if (record.AccountReference != null)
            {
                var accountResult = m_AccountLookup.FromField("ID", record.AccountReference);
                if (accountResult.HasValue)
                {
                    purchaseInvoice.AccountReference = accountResult.Reference;
                }
                else
                {
                    LogImportError(record, new Objects.ImportMessage
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "AccountReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference)
                    });
                }
            }

            // For an existing invoice, lines are replaced by kind: purchase lines are cleared only
            // if the record has purchase lines, and order lines only if it has order lines, so
            // omitting a kind keeps the current ones. ToList copies each collection first so the
            // removals do not change the sequence being enumerated.
            if (!purchaseInvoice.IsAdded)
            {

                if (record.PurchaseInvoiceLines.Count > 0)
                {
                    foreach (var existingLine in purchaseInvoice.ApplyToPurchasesLines.ToList())
                    {
                        purchaseInvoice.RemovePurchaseLine(existingLine);
                    }
                }

                if (record.PurchaseInvoiceOrderLines.List.Count > 0)
                {
                    foreach(var existingOrderLine in purchaseInvoice.ApplyToPurchaseOrderLines.ToList())
                    {
                        purchaseInvoice.RemovePurchaseOrderLine(existingOrderLine);
                    }
                }
            }

            // Purchase lines are added before any order lines, and each one is handled on its own.
            // A line with an unresolved stock item is skipped with a logged error.
            foreach (var line in record.PurchaseInvoiceLines)
            {
                ProcessPurchaseLine(purchaseInvoice, line);
            }

            // The purchase order is resolved in this order: the key given; failing that, a key
            // translated from the external ID through Truth.GetInternalId, scoped by Parent.Id;
            // and, if no key gives a match, the reference number together with the invoice's
            // vendor.
            if (record.PurchaseInvoiceOrderLines.List.Count > 0)
            {
                Lookups.PurchaseOrderLookupResult purchaseOrderResult = null;

                if(string.IsNullOrEmpty(record.PurchaseInvoiceOrderLines.PurchaseOrderKey)
                    && !string.IsNullOrEmpty(record.PurchaseInvoiceOrderLines.PurchaseOrderExternalId))
                {
                    // This is consulted only when no key was supplied, so an explicit key wins
                    // over the external ID.
                    record.PurchaseInvoiceOrderLines.PurchaseOrderKey = Core.RunTime.Truth.GetInternalId(new Objects.PurchaseOrder(), 
                        record.PurchaseInvoiceOrderLines.PurchaseOrderExternalId,
                        Parent.Id);
                }

                if (!string.IsNullOrEmpty(record.PurchaseInvoiceOrderLines.PurchaseOrderKey))
                {
                    purchaseOrderResult = m_PurchaseOrderLookup.FromKey(record.PurchaseInvoiceOrderLines.PurchaseOrderKey);
                }

                if (purchaseOrderResult == null || !purchaseOrderResult.HasValue)
                {
                    if (!string.IsNullOrEmpty(record.PurchaseInvoiceOrderLines.PurchaseOrderReferenceNumber))
                    {
                        // Both filters must match (And), so a purchase order with the same number
                        // from another vendor is not picked.
                        purchaseOrderResult = m_PurchaseOrderLookup.FromFields(new Lookups.FieldFilterList
                        {
                            Filters = new List<Lookups.FieldFilter>
                            {
                                new Lookups.FieldFilter{Property="ReferenceNumber", Operator = Objects.OperatorEnum.Equal, Value=record.PurchaseInvoiceOrderLines.PurchaseOrderReferenceNumber},
                                new Lookups.FieldFilter{Property="VendorReference", Operator = Objects.OperatorEnum.Equal, Value=purchaseInvoice.VendorReference}
                            },
                            FilterType = Objects.FilterTypeEnum.And
                        });
                    }
                }


                if (purchaseOrderResult != null && purchaseOrderResult.HasValue)
                {
                    var purchaseOrder = purchaseOrderResult.Value;
                    // The resolved key and reference number are written back into the record,
                    // whichever route found the order.
                    record.PurchaseInvoiceOrderLines.PurchaseOrderKey = purchaseOrder.Key.Guid.ToString();
                    record.PurchaseInvoiceOrderLines.PurchaseOrderReferenceNumber = purchaseOrder.ReferenceNumber;

                    // A closed order gets an error, and none of its lines are applied.
                    if (purchaseOrder.IsClosed)
                    {
                        LogImportError(record, new Objects.ImportMessage
                        {
                            Type = Objects.ImportMessageTypeEnum.Error,
                            Field = "PurchaseInvoiceOrderLines",
                            Message = "Unable to create a purchase invoice for purchase order number " + purchaseOrder.ReferenceNumber + ", it is closed"
                        });
                    }
                    else
                    {
                        // Each order line becomes a PoLineInfo holding its item ID and open
                        // quantity, which ProcessPurchaseOrderLine matches against the record's
                        // order lines.
                        var poLineInfo = purchaseOrder.PurchaseOrderLines.Select(l => new PoLineInfo(l, m_InventoryItemLookup));
                        foreach (var line in record.PurchaseInvoiceOrderLines.List)
                        {
                            ProcessPurchaseOrderLine(purchaseInvoice, line, poLineInfo);
                        }
                    }
                }
                else
                {
                    // Logged when every route to the order fails, including when no key, external
                    // ID or reference number was given.
                    LogImportError(record, new Objects.ImportMessage
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "PurchaseInvoiceOrderLines",
                        Message = "Unable to find a matching purchase order in Sage 50 US based on the PoExternalId, PoKey or PoReferenceNumber attributes"
                    });
                }
            }

            // The notes and terms below follow the same rule as the header fields: null in the
            // record leaves the invoice's value untouched, while an empty string is copied over.
            if (record.VendorNote != null)
            {
                purchaseInvoice.VendorNote = record.VendorNote;
            }

            if (record.PrintVendorNoteAfterLineItems.HasValue)
            {
                purchaseInvoice.PrintVendorNoteAfterLineItems = record.PrintVendorNoteAfterLineItems.Value;
            }

            if (record.InternalNote != null)
            {
                purchaseInvoice.InternalNote = record.InternalNote;
            }

            if (record.TermsDescription != null)
            {
                purchaseInvoice.TermsDescription = record.TermsDescription;
            }



            return purchaseInvoice;
        }

        /// <summary>
        /// A free line is added when it names no item, when its item exists, or when
        /// AutoCreateInventoryItems is on. Otherwise no line is added and an error is logged
        /// against the item reference.
        /// </summary>
        private void ProcessPurchaseLine(Sage.Peachtree.API.PurchaseInvoice purchaseInvoice, Objects.PurchaseInvoiceLine purchaseInvoiceLine)
        {
            var isStockItem = purchaseInvoiceLine.InventoryItemReference != null;
            // itemResult stays null for a non-stock line. Every use of it below sits behind
            // isStockItem, including the short-circuit in the next condition.
            var itemResult = isStockItem ? m_InventoryItemLookup.FromField("ID", purchaseInvoiceLine.InventoryItemReference) : null;

            if (!isStockItem || itemResult.HasValue || AutoCreateInventoryItems)
            {
                // The new line's Quantity and UnitPrice are set only when the record gives them.
                var line = purchaseInvoice.AddPurchasesLine();
                if (purchaseInvoiceLine.Quantity.HasValue)
                    line.Quantity = purchaseInvoiceLine.Quantity.Value;

                if (isStockItem)
                {
                    // The item is created from the record line and then looked up again so that
                    // its reference can be put on the line.
                    if (!itemResult.HasValue && AutoCreateInventoryItems)
                    {
                        AutoCreateInventoryItem(purchaseInvoiceLine, false);
                        itemResult = m_InventoryItemLookup.FromField("ID", purchaseInvoiceLine.InventoryItemReference);
                    }

                    line.InventoryItemReference = itemResult.EntityReference;
                    // SetGlAccount runs before the account check below, which reads the record
                    // line's AccountReference.
                    SetGlAccount(purchaseInvoiceLine, itemResult.Value, m_AccountLookup);
                }

                if (purchaseInvoiceLine.Description != null)
                {
                    line.Description = purchaseInvoiceLine.Description;
                }
                else if (isStockItem)
                {
                    // Without a description, a stock line takes the item's own Description, loaded
                    // from the company by the item's GUID. A non-stock line is then left without
                    // one.
                    var keyItem = Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(itemResult.EntityReference.Guid);
                    line.Description = Connection.Company.Factories.InventoryItemFactory.Load(keyItem).Description;
                }

                if (purchaseInvoiceLine.AccountReference != null)
                {
                    var accountResult = m_AccountLookup.FromField("ID", purchaseInvoiceLine.AccountReference);
                    if (accountResult.HasValue)
                    {
                        line.AccountReference = accountResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseInvoiceLine, new Objects.ImportMessage
                        {
                            Type = Objects.ImportMessageTypeEnum.Error,
                            Field = "AccountReference",
                            Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", purchaseInvoiceLine.AccountReference)
                        });
                    }
                }
                

                // The amount below is computed from the line's UnitPrice and Quantity and rounded
                // to cents, with halves going away from zero: 2.345 × 3 = 7.035 becomes 7.04, and
                // -7.035 becomes -7.04.
                if (purchaseInvoiceLine.UnitPrice.HasValue)
                {
                    line.UnitPrice = purchaseInvoiceLine.UnitPrice.Value;
                }

                // According to sage documentation, the amount property has to be calculated
                line.Amount = Math.Round((line.UnitPrice * line.Quantity), 2, MidpointRounding.AwayFromZero);

                // A job is optional; an unknown job ID is logged and the line gets no job.
                if (!string.IsNullOrEmpty(purchaseInvoiceLine.JobReference))
                {
                    var jobResult = m_JobLookup.FromField("ID", purchaseInvoiceLine.JobReference);
                    if (jobResult.HasValue)
                    {
                        line.JobReference = jobResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseInvoiceLine, new Objects.ImportMessage
                        {
                            Type = Objects.ImportMessageTypeEnum.Error,
                            Field = "JobReference",
                            Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", purchaseInvoiceLine.JobReference)
                        });
                    }
                }
            }
            else
            {
                // Reached only for a stock line whose item is missing while
                // AutoCreateInventoryItems is off.
                LogImportError(purchaseInvoiceLine, new Objects.ImportMessage
                {
                    Type = Objects.ImportMessageTypeEnum.Error,
                    Field = "InventoryItemReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", purchaseInvoiceLine.InventoryItemReference)
                });
            }
        }

        /// <summary>
        /// Matches a record order line to lines of the resolved purchase order by item ID, picks
        /// one according to Quantity and AllowOverReceiving, and adds an invoice line applied to
        /// it. ItemRef is never null, so a record line with no InventoryItemReference matches
        /// nothing and is logged as not found.
        /// </summary>
        private void ProcessPurchaseOrderLine(Sage.Peachtree.API.PurchaseInvoice purchaseInvoice, Objects.PurchaseInvoiceOrderLine purchaseInvoiceOrderLine, IEnumerable<PoLineInfo> poLines)
        {
            var itemPoLines = poLines.Where(l => l.ItemRef == purchaseInvoiceOrderLine.InventoryItemReference);
            if (itemPoLines.Any())
            {
                PoLineInfo poLine;
                // Example: an order line of 10 with 4 received has 6 open. Quantity 5 picks it,
                // quantity 7 is rejected unless AllowOverReceiving is on, and no quantity takes
                // all 6.
                if (purchaseInvoiceOrderLine.Quantity.HasValue)
                {
                    if (AllowOverReceiving)
                    {
                        // With over-receiving allowed, the first matching line is used even if its
                        // open quantity is below the requested quantity.
                        poLine = itemPoLines.First();
                    }
                    else
                    {
                        // When the item appears on several order lines, they are scanned in order
                        // and the first with enough open quantity is chosen.
                        poLine = itemPoLines.FirstOrDefault(l => l.QtyRemaining >= purchaseInvoiceOrderLine.Quantity);
                        if (poLine == null)
                        {
                            LogImportError(purchaseInvoiceOrderLine, new Objects.ImportMessage
                            {
                                Type = Objects.ImportMessageTypeEnum.Error,
                                Field = "InventoryItemReference",
                                Message = "The Quantity specified on the PurchaseInvoiceOrderLine with InventoryItemReference '" +
                                purchaseInvoiceOrderLine.InventoryItemReference + "' exceeds the quantity remaining on the purchase order in Sage 50 US'"
                            });
                            // Returning here adds no invoice line for this record line.
                            return;
                        }
                    }

                }
                else
                {
                    // With no quantity given, the first matching line's full open quantity is used
                    // and written back into the record, so Quantity.Value below always has a
                    // value.
                    poLine = itemPoLines.First();
                    purchaseInvoiceOrderLine.Quantity = poLine.QtyRemaining;
                }

                // The invoice line is tied to the chosen purchase order line.
                var line = purchaseInvoice.AddOrderLine(poLine.PurchaseOrderLine);
                line.Quantity = purchaseInvoiceOrderLine.Quantity.Value;
                poLine.QtyRemaining -= line.Quantity;

                if (purchaseInvoiceOrderLine.Description != null)
                {
                    line.Description = purchaseInvoiceOrderLine.Description;
                }
                else
                {
                    // Falls back to the order line's own description.
                    line.Description = poLine.PurchaseOrderLine.Description;
                }

                // poLine.InventoryItem is null when the order line's item could not be resolved.
                SetGlAccount(purchaseInvoiceOrderLine, poLine.InventoryItem, m_AccountLookup);

                if (purchaseInvoiceOrderLine.AccountReference != null)
                {
                    var accountResult = m_AccountLookup.FromField("ID", purchaseInvoiceOrderLine.AccountReference);
                    if (accountResult.HasValue)
                    {
                        line.AccountReference = accountResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseInvoiceOrderLine, new Objects.ImportMessage
                        {
                            Type = Objects.ImportMessageTypeEnum.Error,
                            Field = "AccountReference",
                            Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", purchaseInvoiceOrderLine.AccountReference)
                        });
                    }
                }

                // Without a UnitPrice the line keeps its current price, and the amount below is
                // recomputed from it with the same cent rounding.
                if (purchaseInvoiceOrderLine.UnitPrice.HasValue)
                {
                    line.UnitPrice = purchaseInvoiceOrderLine.UnitPrice.Value;
                }

                // According to sage documentation, the amount property has to be calculated
                line.Amount = Math.Round((line.UnitPrice * line.Quantity), 2, MidpointRounding.AwayFromZero);

                if (!string.IsNullOrEmpty(purchaseInvoiceOrderLine.JobReference))
                {
                    var jobResult = m_JobLookup.FromField("ID", purchaseInvoiceOrderLine.JobReference);
                    if (jobResult.HasValue)
                    {
                        line.JobReference = jobResult.Reference;
                    }
                    else
                    {
                        LogImportError(purchaseInvoiceOrderLine, new Objects.ImportMessage
                        {
                            Type = Objects.ImportMessageTypeEnum.Error,
                            Field = "JobReference",
                            Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", purchaseInvoiceOrderLine.JobReference)
                        });
                    }
                }
            }
            else
            {
                LogImportError(purchaseInvoiceOrderLine, new Objects.ImportMessage
                {
                    Type = Objects.ImportMessageTypeEnum.Error,
                    Field = "InventoryItemReference",
                    Message = "No line was found on the PO with item reference '" + purchaseInvoiceOrderLine.InventoryItemReference + "'"
                });
            }
        }
    }

    /// <summary>
    /// Holds one purchase order line for matching against invoice lines: the item's ID, the open
    /// quantity, and the Sage line and item.
    /// </summary>
    internal class PoLineInfo
    {
        public string ItemRef { get; set; }
        public decimal QtyRemaining { get; set; }
        public Sage.Peachtree.API.PurchaseOrderLine PurchaseOrderLine { get; set; }
        public Sage.Peachtree.API.InventoryItem InventoryItem { get; set; }

        public PoLineInfo(Sage.Peachtree.API.PurchaseOrderLine line, Lookups.InventoryItemLookup inventoryItemLookup)
        {
            var itemResult = inventoryItemLookup.FromReference(line.InventoryItemReference);
            // A missing item leaves InventoryItem null.
            InventoryItem = itemResult.HasValue ? itemResult.Value : null;
            // An unresolved item gets an empty ID instead of null, so the matching only ever
            // compares strings.
            ItemRef = itemResult.Id ?? string.Empty;
            // Open quantity is ordered minus received, for example 10 - 4 = 6. It turns negative
            // when more was received than ordered.
            QtyRemaining = line.Quantity - line.QuantityReceived;
            PurchaseOrderLine = line;
        }
    }
}
