/*
 * Imports sales orders into a Sage 50 company, creating a new order or updating an existing one
 * returned by the sales order lookup that Connect builds. ProcessRecord copies the header fields
 * onto the Sage order. For new orders it first fills blank fields from the matched customer and
 * from defaults. It then replaces the order's lines through ProcessLine. MatchOrCreateCustomer
 * finds the customer by stored mapping, explicit ID or configured match fields, and can create and
 * save one; problems are logged through LogImportError instead of stopping the record.
 * BeforeValidate assigns the next sales order number when the order still has none.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;
using Peachtree = Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ImportSalesOrdersRuntime : BaseImportSalesDocumentRuntime<SalesOrder, Peachtree.SalesOrder>
    {
        /// <summary>
        /// Assigned only in Connect after the base connection succeeds, so ProcessRecord throws on
        /// a null reference if it runs before a successful Connect.
        /// </summary>
        SalesOrderLookup m_SalesOrderLookup;
        
        public ImportSalesOrdersRuntime() {}

        /// <summary>
        /// The finalizer only drops the lookup reference; it releases nothing else.
        /// </summary>
        ~ImportSalesOrdersRuntime()
	    {
            m_SalesOrderLookup = null;
	    }

        /// <summary>
        /// The base connection must succeed first because the lookup is built from
        /// Connection.Company; on failure the lookup stays unassigned and false is returned
        /// unchanged.
        /// </summary>
        public override bool Connect()
        {
            var result = base.Connect();
            if (result)
            {
                m_SalesOrderLookup = Connection.Company.SalesOrderLookup();
            }

            return result;
        }

        /// <summary>
        /// The order of steps matters: customer defaults are written into the imported record
        /// first, so the generic copy steps further down apply them. For most fields a null or
        /// missing value means "leave the Sage value as it is".
        /// </summary>
        public override Peachtree.SalesOrder ProcessRecord(SalesOrder record)
        {
            // When IsAdded is true the order is treated as new; customer matching and most
            // defaults apply only then, so an updated order keeps its existing customer.
            var sageRecord = m_SalesOrderLookup.CreateOrUpdate(record);
            if (sageRecord.IsAdded)
            {
                var customerMatch = MatchOrCreateCustomer(record);
                if (customerMatch.HasValue)
                {
                    var customer = customerMatch.Value;
                    sageRecord.CustomerReference = customerMatch.Reference;
                    // Customer values only fill fields the import left null, so explicit data
                    // always wins over customer defaults.
                    if (record.ShipToAddress == null)
                        record.ShipToAddress = customer.ShipToContact.GetNameAndAddress();

                    if (record.ShipVia == null)
                        record.ShipVia = customer.ShipVia;

                    // The customer's rep reference is turned into an employee ID here, and that ID
                    // is looked up again by "ID" further down to get the Sage reference.
                    if (record.SalesRepresentativeReference == null)
                        record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id;

                    // The bill-to tax code is used only when the customer actually has a non-empty
                    // one, so an empty code never replaces a missing one.
                    if (record.SalesTaxCodeReference == null && !string.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode))
                        record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
                }
                else
                {
                    // The error is logged but processing continues, so the order is still built
                    // without a customer reference.
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "Could not create or match a customer based on your data and settings." });
                }
            }

            if (record.ShipToAddress != null)
            {
                SetNameAndAddress(sageRecord.ShipToAddress, record.ShipToAddress);
            }

            // New orders without a date get the current time; updates without a date keep the date
            // already stored in Sage.
            if (!record.Date.HasValue && sageRecord.IsAdded)
                record.Date = DateTime.Now;

            if (record.Date.HasValue)
            {
                sageRecord.Date = record.Date.Value;
            }

            // Same rule as the order date: only new orders get a default ship-by date.
            if (!record.ShipByDate.HasValue && sageRecord.IsAdded)
                record.ShipByDate = DateTime.Now;

            if (record.ShipByDate.HasValue)
            {
                sageRecord.ShipByDate = record.ShipByDate;
            }

            if (record.ShipDate.HasValue)
            {
                sageRecord.ShipDate = record.ShipDate;
            }

            // The reference number is set only on new orders. If another sales order already has
            // this number, the duplicate is logged and the number is not set, so BeforeValidate
            // later assigns the next free number instead.
            if (!string.IsNullOrEmpty(record.ReferenceNumber) && sageRecord.IsAdded)
            {
                if (m_SalesOrderLookup.FromField("ReferenceNumber", record.ReferenceNumber).HasValue)
                {
                    LogImportError(record, new ImportMessage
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

            if(record.IsDropShip.HasValue)
            {
                // IsDropShip has a value here, so the cast cannot throw.
                sageRecord.IsDropShip = (bool) record.IsDropShip;
            }

            if (record.CustomerPurchaseOrderNumber != null)
            {
                sageRecord.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            }

            if (record.ShipVia != null)
            {
                sageRecord.ShipVia = record.ShipVia;
            }

            if (record.SalesRepresentativeReference != null)
            {
                var sageEmployee = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
                if (sageEmployee.HasValue)
                {
                    sageRecord.SalesRepresentativeReference = sageEmployee.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "SalesRepresentativeReference", Message = string.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference) });
                }
            }

            // New orders without an account fall back to the receivables account; updates without
            // one keep their current account.
            if (record.AccountReference == null && sageRecord.IsAdded)
            {
                record.AccountReference = m_receivablesAccountReference;
            }

            if (record.AccountReference != null)
            {
                // The account is resolved by its ID; an unknown ID is logged and the Sage order
                // keeps its previous account.
                var account = m_AccountLookup.FromField("ID", record.AccountReference);
                if (account.HasValue)
                {
                    sageRecord.AccountReference = account.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference) });
                }
            }

            // If we're updateing, remove all of the order lines for this order,
            // and then add the new lines from the record.
            if (!sageRecord.IsAdded)
            {
                // Existing lines are removed only when the import brings at least one line, so an
                // update with zero lines leaves the current lines untouched. ToList takes a
                // snapshot first because removing lines changes the collection being enumerated.
                if (record.SalesOrderLines.Count > 0)
                {
                    foreach (var item in sageRecord.SalesOrderLines.ToList())
                    {
                        sageRecord.RemoveLine(item);
                    }
                }
            }

            // Each imported line is appended; lines that fail their item check inside ProcessLine
            // are skipped and logged, not added.
            foreach (var item in record.SalesOrderLines)
            {
                ProcessLine(sageRecord, item);
            }

            if (record.SalesTaxCodeReference != null)
            {
                // The tax code ID may come from the import or from the customer's bill-to address
                // filled in above; either way it must exist in Sage.
                var salesTaxCode = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
                if (salesTaxCode.HasValue)
                {
                    sageRecord.SalesTaxCodeReference = salesTaxCode.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "SalesTaxCodeReference", Message = string.Format("No {0} with {1} '{2}' was found.", "tax code", "ID", record.SalesTaxCodeReference) });
                }
            }

            if (record.FreightAmount.HasValue)
            {
                sageRecord.FreightAmount = record.FreightAmount.Value;
            }

            // The freight account is resolved like the main account; an unknown ID is logged and
            // the freight account is left unchanged.
            if (record.FreightAccountReference != null)
            {
                var account = m_AccountLookup.FromField("ID", record.FreightAccountReference);
                if (account.HasValue)
                {
                    sageRecord.FreightAccountReference = account.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "FreightAccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.FreightAccountReference) });
                }
            }
            
            // For the notes and terms below, only null means "keep"; an empty string is copied and
            // so clears the Sage value.
            if (record.CustomerNote != null)
            {
                sageRecord.CustomerNote = record.CustomerNote;
            }

            if (record.PrintCustomerNoteAfterLineItems.HasValue)
            {
                sageRecord.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value;
            }

            if (record.StatementNote != null)
            {
                sageRecord.StatementNote = record.StatementNote;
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
        /// Returns a lookup result whose HasValue is false when no customer matched and none could
        /// be created. Order of attempts: stored mapping or explicit ID, then the configured match
        /// fields, then auto-creation.
        /// </summary>
        private CustomerLookupResult MatchOrCreateCustomer(SalesOrder record)
        {
            var lookupResult = new CustomerLookupResult();

            // If the customer ID is provided in the XML, just do an exact match to it.
            if (record.CustomerReference == null)
            {
                // Look for exact customer first to see if it is in there from the integration.
                var customerId = Core.RunTime.Truth.GetInternalId(new Customer(), record.AccountExternalId, Parent.Id);
                if (customerId != null)
                    lookupResult = m_CustomerLookup.FromKey(customerId);
            }
            else
            {
                lookupResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
            }

            // Field matching is tried only when nothing matched so far and at least one match
            // criterion is configured.
            if (!lookupResult.HasValue && MatchCustomersOn != null && MatchCustomersOn.Count > 0)
            {
                // Several criteria are combined with And. Example: criteria AccountNumber and Name
                // with values "A100" and "Acme" produce the filter AccountNumber = "A100" AND Name
                // = "Acme", so both must match the same customer.
                if (MatchCustomersOn.Count > 1)
                {
                    var filters = new FieldFilterList();

                    foreach (MatchCustomersEnum vendorMatch in MatchCustomersOn)
                    {
                        var newFilter = new FieldFilter();
                        switch (vendorMatch)
                        {
                            case MatchCustomersEnum.AccountNumber:
                                // A missing value is logged, but the filter is still added with
                                // that empty value, so matching continues and normally finds
                                // nothing.
                                if (string.IsNullOrEmpty(record.Customer.AccountNumber))
                                {
                                    LogImportError(record, new ImportMessage
                                    {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = "Customer",
                                        Message = string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "AccountNumber")
                                    });
                                }

                                newFilter.Property = "AccountNumber";
                                newFilter.Value = record.Customer.AccountNumber;
                                break;

                            case MatchCustomersEnum.Name:
                                if (string.IsNullOrEmpty(record.Customer.Name))
                                {
                                    LogImportError(record, new ImportMessage
                                    {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = "Customer",
                                        Message = string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "Name")
                                    });
                                }

                                newFilter.Property = "Name";
                                newFilter.Value = record.Customer.Name;
                                break;
                        }
                        filters.Filters.Add(newFilter);
                        filters.FilterType = FilterTypeEnum.And;
                    }

                    lookupResult = m_CustomerLookup.FromFields(filters);
                }
                else
                {
                    // With a single criterion a plain field lookup is used; any value other than
                    // AccountNumber is treated as Name.
                    switch (MatchCustomersOn[0])
                    {
                        case MatchCustomersEnum.AccountNumber:
                            if (string.IsNullOrEmpty(record.Customer.AccountNumber))
                            {
                                LogImportError(record, new ImportMessage
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Customer",
                                    Message = string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "AccountNumber")
                                });
                            }
                            lookupResult = m_CustomerLookup.FromField("AccountNumber", record.Customer.AccountNumber);
                            break;
                        case MatchCustomersEnum.Name:
                        default:
                            if (string.IsNullOrEmpty(record.Customer.Name))
                            {
                                LogImportError(record, new ImportMessage
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Customer",
                                    Message = string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "Name")
                                });
                            }
                            lookupResult = m_CustomerLookup.FromField("Name", record.Customer.Name);
                            break;
                    }
                }
            }

            if (!lookupResult.HasValue)
            {
                // With auto-create off the missing customer is logged and the empty result is
                // returned, so ProcessRecord logs its own customer error too.
                if (!AutoCreateCustomers)
                {
                    LogImportError(record, new ImportMessage
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "Customer",
                        Message = "No matching customer found and you have auto create customers disabled."
                    });
                }
                else
                {
                    // A customer without a name takes the ship-to name, so a new customer can
                    // still be created from address-only data.
                    if (string.IsNullOrEmpty(record.Customer.Name) && record.ShipToAddress != null)
                    {
                        record.Customer.Name = record.ShipToAddress.Name;
                    }
                    
                    var customer = Connection.Company.Factories.CustomerFactory.Create();
                    
                    // A new customer with no ID either gets a generated ID, which is also written
                    // back to the imported customer, or logs that the ID is required; in that case
                    // creation goes on, and Validate is left to reject it.
                    if (customer.IsAdded && string.IsNullOrEmpty(customer.ID))
                    {
                        if (AutoGenerateAccountId)
                        {
                            record.Customer.Id = AutoGenerateCustomerAccountReference(record.Customer);
                            customer.ID = record.Customer.Id;
                        }
                        else
                        {
                            LogImportError(record.Customer, new ImportMessage
                            {
                                Type = ImportMessageTypeEnum.Error,
                                Field = "Customer.Id",
                                Message = "Field requires a value."
                            });
                        }
                    }

                    customer.Name = record.Customer.Name;
                    customer.AccountNumber = record.Customer.AccountNumber;
                    // New customers are always created active.
                    customer.IsInactive = false;
                    if (record.ShipToAddress != null)
                    {
                        // The order's ship-to address becomes the new customer's bill-to contact.
                        SetBillToContact(record.ShipToAddress, customer.BillToContact);
                    }

                    // Validate and Save can both throw a validation exception; both are caught so
                    // every listed problem is logged against the customer. If Validate just
                    // returns false, nothing is saved or logged here and the result stays empty.
                    Peachtree.Exceptions.ValidationException ex = null;
                    try
                    {
                        if (customer.Validate())
                        {
                            try
                            {
                                customer.Save();
                                // After saving, the new key is mapped to the customer's external
                                // ID so later imports find it through the stored mapping, and the
                                // customer is reloaded by key to return a full lookup result.
                                record.Customer.Key = customer.Key.Guid.ToString();
                                Core.RunTime.Truth.InsertRecord(record.Customer, record.Customer.Key, record.Customer.ExternalId, Parent.Id);
                                lookupResult = m_CustomerLookup.FromKey(record.Customer.Key);
                            }
                            catch (Peachtree.Exceptions.ValidationException vex)
                            {
                                ex = vex;
                            }
                        }
                    }
                    catch (Peachtree.Exceptions.ValidationException vex)
                    {
                        ex = vex;
                    }

                    if (ex != null)
                    {
                        foreach (var problem in ex.ProblemList)
                        {
                            // Each problem's severity is cast straight to the import message type,
                            // so severities map by their numeric value.
                            LogImportError(record.Customer, new ImportMessage
                            {
                                Type = (ImportMessageTypeEnum)problem.Severity,
                                Field = problem.PropertyName,
                                Message = problem.Message
                            });
                        }
                    }
                }
            }
            
            return lookupResult;
        }

        /// <summary>
        /// A line is added only when it names no inventory item, or the item exists, or
        /// auto-creation of items is on; otherwise an error is logged and the line is skipped.
        /// </summary>
        private void ProcessLine(Peachtree.SalesOrder salesOrder, SalesOrderLine salesOrderLine)
        {
            var checkItemID = salesOrderLine.InventoryItemReference != null;
            // inventoryItem stays null when no item ID is given; every later use is guarded by
            // checkItemID.
            var inventoryItem = checkItemID
                ? m_InventoryItemLookup.FromField("ID", salesOrderLine.InventoryItemReference)
                : null;
            if (!checkItemID || inventoryItem.HasValue || AutoCreateInventoryItems)
            {
                var salesOrderLinePt = salesOrder.AddLine();
                if (salesOrderLine.Quantity.HasValue) salesOrderLinePt.Quantity = salesOrderLine.Quantity.Value;

                if (checkItemID)
                {
                    // A missing item is created first and then looked up again, so the line gets a
                    // real item reference.
                    if (!inventoryItem.HasValue && AutoCreateInventoryItems)
                    {
                        AutoCreateInventoryItem(salesOrderLine, true);
                        inventoryItem = m_InventoryItemLookup.FromField("ID", salesOrderLine.InventoryItemReference);
                    }
                    
                    salesOrderLinePt.InventoryItemReference = inventoryItem.EntityReference;
                    // The item and account lookup are passed to SetGlAccount to work out the
                    // line's GL account.
                    SetGlAccount(salesOrderLine,inventoryItem, m_AccountLookup);
                }

                // An explicit description wins; otherwise, for item lines, the description is
                // loaded from the Sage inventory item itself. Lines without an item and without a
                // description keep the blank new line's description.
                if (salesOrderLine.Description != null)
                {
                    salesOrderLinePt.Description = salesOrderLine.Description;
                }
                else if (checkItemID)
                {
                    var invItemRef = Peachtree.EntityReference.Create<Peachtree.InventoryItem>(inventoryItem.EntityReference.Guid);
                    salesOrderLinePt.Description = Connection.Company.Factories.InventoryItemFactory.Load(invItemRef).Description;
                }

                // An explicit line account is applied after SetGlAccount, and an unknown ID is
                // logged and the line keeps whatever account it has.
                if (salesOrderLine.AccountReference != null)
                {
                    var account = m_AccountLookup.FromField("ID", salesOrderLine.AccountReference);
                    if (account.HasValue)
                    {
                        salesOrderLinePt.AccountReference = account.Reference;
                    }
                    else
                    {
                        LogImportError(salesOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", salesOrderLine.AccountReference) });
                    }
                }

                if (salesOrderLine.UnitPrice.HasValue)
                    salesOrderLinePt.UnitPrice = salesOrderLine.UnitPrice.Value;

                if (salesOrderLine.SalesTaxType.HasValue)
                    salesOrderLinePt.SalesTaxType = salesOrderLine.SalesTaxType.Value;

                // Round because we can get precision errors down the road. It'll be noticeable for users digging into account and trying to reconcile.
                salesOrderLinePt.Amount = Math.Round((decimal)(salesOrderLinePt.UnitPrice * salesOrderLinePt.Quantity), 2, MidpointRounding.AwayFromZero);

                // A job is looked up only for a non-empty reference; an unknown job is logged and
                // the line is kept without one.
                if (string.IsNullOrEmpty(salesOrderLine.JobReference) == false)
                {
                    var job = m_JobLookup.FromField("ID", salesOrderLine.JobReference);
                    if (job.HasValue)
                    {
                        salesOrderLinePt.JobReference = job.Reference;
                    }
                    else
                    {
                        LogImportError(salesOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", salesOrderLine.JobReference) });
                    }
                }
            }
            else
            {
                LogImportError(salesOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "InventoryItemReference", Message = string.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", salesOrderLine.InventoryItemReference) });
            }
        }

        /// <summary>
        /// Runs before validation. It fills the reference number only when the Sage order still has
        /// none, which covers new orders sent without one and those whose number was rejected as a
        /// duplicate. The number taken is written to both records so the import result shows the
        /// assigned number.
        /// </summary>
        public override void BeforeValidate(SalesOrder quaberiaRecord, Peachtree.SalesOrder sageRecord)
        {
            if (string.IsNullOrEmpty(sageRecord.ReferenceNumber))
                sageRecord.ReferenceNumber = quaberiaRecord.ReferenceNumber = Connection.Company.Services.ReferenceNumber.TakeNextSalesOrderNumber();
        }
    }
}
