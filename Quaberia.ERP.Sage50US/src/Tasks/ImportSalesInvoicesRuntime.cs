/*
 * Imports sales invoice records into a Sage 50 company. Connect builds the invoice lookup that
 * ProcessRecord needs, so it must succeed before any record is processed. ProcessRecord creates or
 * updates the Sage invoice and resolves or creates its customer. It then copies header fields,
 * replaces the lines of an existing invoice and adds one Sage line per record line through
 * ProcessLine. Employee, account, tax code and job references are resolved by ID through the
 * lookups the base class supplies; when one is not found, an import error is logged and that Sage
 * field is left as it was. Missing record values are filled from the customer, the company
 * defaults or the existing invoice, so the record ends up showing what was written. BeforeValidate
 * then assigns the next invoice number if the invoice still has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Peachtree.API;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;
using Account = Sage.Peachtree.API.Account;
using ActivityItem = Sage.Peachtree.API.ActivityItem;
using AssemblyItem = Sage.Peachtree.API.AssemblyItem;
using ChargeItem = Sage.Peachtree.API.ChargeItem;
using Job = Sage.Peachtree.API.Job;
using LaborItem = Sage.Peachtree.API.LaborItem;
using MasterStockItem = Sage.Peachtree.API.MasterStockItem;
using NonStockItem = Sage.Peachtree.API.NonStockItem;
using ServiceItem = Sage.Peachtree.API.ServiceItem;
using SerializedAssemblyItem = Sage.Peachtree.API.SerializedAssemblyItem;
using SerializedStockItem = Sage.Peachtree.API.SerializedStockItem;
using SubStockItem = Sage.Peachtree.API.SubStockItem;
using SalesInvoice = Quaberia.ERP.Sage50US.Objects.SalesInvoice;
using SalesInvoiceLine = Quaberia.ERP.Sage50US.Objects.SalesInvoiceLine;
using Customer = Quaberia.ERP.Sage50US.Objects.Customer;

namespace Quaberia.ERP.Sage50US.Tasks {
    /// <summary>
    /// Handles the Sage 50 side of the sales invoice import, pairing each SalesInvoice record with
    /// a Sage.Peachtree.API.SalesInvoice.
    /// </summary>
    public class ImportSalesInvoicesRuntime : BaseImportSalesDocumentRuntime<SalesInvoice, Sage.Peachtree.API.SalesInvoice> {
        /// <summary>
        /// Read only in BeforeValidate; when true, an invoice left without a reference number gets
        /// the company's next sales invoice number.
        /// </summary>
        public bool AutoGenerateReferenceNumbers { get; set; } = true;



        /// <summary>
        /// Stays null until Connect succeeds, and ProcessRecord dereferences it without a check.
        /// </summary>
        SalesInvoiceLookup m_SalesInvoiceLookup = null;
       ~ImportSalesInvoicesRuntime() {
            m_SalesInvoiceLookup = null;
        }
        /// <summary>
        /// Runs the base connection first and builds the invoice lookup only when that connection
        /// succeeded; the base result is returned unchanged.
        /// </summary>
        public override bool Connect() {
            bool connected = base.Connect();

            if (connected) {
                m_SalesInvoiceLookup = (Connection.Company as Sage.Peachtree.API.Company).SalesInvoiceLookup();
            }
            return connected;
        }

        /// <summary>
        /// Maps one record onto a Sage invoice in a fixed order: customer and its defaults first,
        /// then dates, numbers and references, then lines, then tax, freight and notes. IsAdded
        /// marks a new invoice, and most defaults below apply only in that case. The invoice is
        /// returned without being saved here.
        /// </summary>
        public override Sage.Peachtree.API.SalesInvoice ProcessRecord(SalesInvoice record) {
            // Returns either an existing invoice that matches the record or a new one; IsAdded
            // tells the two apart for the rest of the method.
            var salesInvoice = m_SalesInvoiceLookup.CreateOrUpdate(record);
            

            // Only a new invoice gets today's date as a default; an existing invoice keeps its own
            // date through the back-fill further down.
            if (record.Date == null && salesInvoice.IsAdded) {
                record.Date = DateTime.Now;
            }
            // The customer is set only on new invoices, so an update never moves an invoice to
            // another customer. The customer's values fill record fields only where they are null,
            // so values supplied in the data always win. Those filled values are written to the
            // invoice by the field blocks further down.
            if (salesInvoice.IsAdded) {
                var customerResult = MatchOrCreateCustomer(record);
                if (customerResult.HasValue) {
                    var customer = customerResult.Value;
                    salesInvoice.CustomerReference = customerResult.Reference;

                    if (record.ShipToAddress == null) {
                        record.ShipToAddress = customer.ShipToContact.GetNameAndAddress();
                    }

                    if (record.ShipVia == null) {
                        record.ShipVia = customer.ShipVia;
                    }

                    if (record.SalesRepresentativeReference == null) {
                        // The customer's employee reference is turned into an employee ID because
                        // the sales rep block below resolves the rep again by ID.
                        record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id;
                    }
                    // A customer whose bill-to address has no tax code, or an empty one, leaves
                    // the record's tax code null.
                    if (record.SalesTaxCodeReference == null && !String.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode)) {
                        record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
                    }




                }
                else {
                    // Processing continues after this error, so the invoice is still filled in but
                    // has no customer reference.
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.Customer),
                        Message = $"Could not create or match a customer based on your data and settings.",
                    });
                }
            }


            // This may be the customer's ship-to address filled in above, not only one supplied in
            // the data.
            if (record.ShipToAddress != null) {
                SetNameAndAddress(salesInvoice.ShipToAddress, record.ShipToAddress);
            }

            



            // Works in both directions: a supplied date is written to the invoice, otherwise the
            // record takes the invoice's current date.
            if (record.Date != null) {
                salesInvoice.Date = record.Date.Value;
            }
            else {

                record.Date = salesInvoice.Date;
            }


            // Only a new invoice with no due date on either side gets the company default. For
            // example, with receivables terms of 30 due days, the due date is the invoice date
            // plus 30 days.
            if (salesInvoice.IsAdded && !salesInvoice.DateDue.HasValue && record.DateDue == null) {
                record.DateDue = salesInvoice.Date.AddDays((Connection.Company as Sage.Peachtree.API.Company).Defaults.Receivables.Terms.DueDays);
            }
            if (record.DateDue != null) {
                salesInvoice.DateDue = record.DateDue.Value;
            }
            else {
                // If the invoice has no due date either, the record's DateDue stays null.
                record.DateDue = salesInvoice.DateDue;
            }



            if (record.ShipDate != null) {
                salesInvoice.ShipDate = record.ShipDate;
            }
            // A reference number is applied only to new invoices and is ignored on updates. The
            // duplicate check filters on the reference number alone, across all invoices, even
            // though the message names the customer.
            if (!String.IsNullOrEmpty(record.ReferenceNumber) && salesInvoice.IsAdded) {
                var lookedUpInvoice = m_SalesInvoiceLookup.FromFields(
                    new FieldFilterList {
                        Filters = new List<FieldFilter> {
                            new FieldFilter {
                                Property = nameof(record.ReferenceNumber),
                                Operator = OperatorEnum.Equal,
                                Value = record.ReferenceNumber
                            }
                        },
                        FilterType = FilterTypeEnum.And
                    });
                // On a duplicate the invoice's reference number stays unset, so BeforeValidate may
                // later give it the next generated number.
                if (lookedUpInvoice.HasValue) {
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.ReferenceNumber),
                        Message = $"The customer {record.CustomerReference} already has a sales invoice with the number '{record.ReferenceNumber}'.",
                    });
                }
                else {
                    salesInvoice.ReferenceNumber = record.ReferenceNumber;
                }
            }
            // The record's DropShop value is copied into the Sage DropShip flag.
            if (record.DropShop != null) {
                salesInvoice.DropShip = record.DropShop.Value;
            }
            if (record.CustomerPurchaseOrderNumber != null) {
                salesInvoice.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;

            }
            if (record.ShipVia != null) {
                salesInvoice.ShipVia = record.ShipVia;
            }
            if (record.SalesRepresentativeReference != null) {
                // The rep is looked up by employee ID, whether it was supplied in the data or
                // taken from the customer above.
                var salesRep = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
                if (salesRep.HasValue) {
                    salesInvoice.SalesRepresentativeReference = salesRep.Reference;
                }
                else {
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.SalesRepresentativeReference),
                        Message = $"No employee with {"ID"} '{record.SalesRepresentativeReference}' was found."
                    });
                }
            }
            // A new invoice without an account falls back to the receivables account held by the
            // base class, which is then resolved by ID below like any supplied account.
            if (record.AccountReference == null && salesInvoice.IsAdded) {
                record.AccountReference = m_receivablesAccountReference;
            }

            if (record.AccountReference != null) {
                var account = m_AccountLookup.FromField("ID", record.AccountReference);
                if (account.HasValue) {
                    salesInvoice.AccountReference = account.Reference;
                }
                else {
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.AccountReference),
                        Message = $"No account with {"ID"} '{record.AccountReference}' was found."
                    });
                }
            }


            if (record.DiscountAmount != null) {
                salesInvoice.DiscountAmount = record.DiscountAmount.Value;
            }
            if (record.DiscountDate != null) {
                salesInvoice.DiscountDate = record.DiscountDate.Value;
            }
            // Existing lines are cleared only when the record carries lines; a record with no
            // lines leaves the saved lines untouched. The lines are copied to a list first so that
            // removing them does not change the collection being looped over.
            if (!salesInvoice.IsAdded) {
                if (record.SalesInvoiceLines.Count > 0) {
                    var lines = salesInvoice.ApplyToSalesLines.ToList();
                    foreach (var line in lines) {
                        salesInvoice.RemoveSalesLine(line);
                    }
                }
            }

            // Each record line is appended in order after any clearing, so an update ends up with
            // exactly the record's lines.
            foreach (var line in record.SalesInvoiceLines) {
                ProcessLine(salesInvoice, line);
            }
            // This can be the tax code taken from the customer's bill-to address when none was
            // supplied.
            if (record.SalesTaxCodeReference != null) {
                var salesTaxCode = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
                if (salesTaxCode.HasValue) {
                    salesInvoice.SalesTaxCodeReference = salesTaxCode.Reference;
                }
                else {
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.SalesTaxCodeReference),
                        Message = $"No tax code with {"ID"} '{record.SalesTaxCodeReference}' was found."
                    });
                }
            }
            if (record.FreightAmount != null) {
                salesInvoice.FreightAmount = record.FreightAmount.Value;
            }
            if (record.FreightAccountReference != null) {
                var freightAccountReference = m_AccountLookup.FromField("ID", record.FreightAccountReference);
                if (freightAccountReference.HasValue) {
                    salesInvoice.FreightAccountReference = freightAccountReference.Reference;
                }
                else {
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.FreightAccountReference),
                        Message = $"No account with {"ID"} '{record.FreightAccountReference}' was found."
                    });
                }
            }
            if (record.CustomerNote != null) {
                salesInvoice.CustomerNote = record.CustomerNote;
            }
            if (record.PrintCustomerNoteAfterLineItems != null) {
                salesInvoice.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value;
            }
            if (record.StatementNote != null) {
                salesInvoice.StatementNote = record.StatementNote;
            }
            if (record.InternalNote != null) {
                salesInvoice.InternalNote = record.InternalNote;
            }
            return salesInvoice;
        }

        /// <summary>
        /// Tries sources in turn and stops at the first hit. With no customer reference it looks
        /// the customer up by the internal key that RunTime.Truth maps from AccountExternalId; with
        /// a reference it looks up by customer ID. Failing that, it matches on the configured
        /// MatchCustomersOn fields, and failing that it creates a customer when AutoCreateCustomers
        /// allows. A result with no value means every step failed.
        /// </summary>
        private CustomerLookupResult MatchOrCreateCustomer(SalesInvoice record) {
            CustomerLookupResult result = new CustomerLookupResult();
            if (record.CustomerReference == null) {
                // A null id means no mapping is stored for this external id under this parent, so
                // no key lookup is made.
                string projectId = RunTime.Truth.GetInternalId(new Customer(), record.AccountExternalId, Parent.Id);
                if (projectId != null) {
                    result = m_CustomerLookup.FromKey(projectId);
                }
            }
            else {
                result = m_CustomerLookup.FromField("ID", record.CustomerReference);
            }

            if (!result.HasValue) {
                if (MatchCustomersOn != null && MatchCustomersOn.Count > 0) {
                    if (MatchCustomersOn.Count > 1) {
                        // With two or more fields, all conditions are joined with And. For
                        // example, matching on AccountNumber and Name finds a customer only when
                        // both values agree.
                        FieldFilterList filter = new FieldFilterList();


                        foreach (MatchCustomersEnum matchCustomerOn in MatchCustomersOn) {
                            var fieldFilter = new FieldFilter();
                            switch (matchCustomerOn) {
                                case MatchCustomersEnum.AccountNumber:
                                    // The error is logged, but the filter is still built with the
                                    // empty value and the lookup still runs.
                                    if (String.IsNullOrEmpty(record.Customer.AccountNumber)) {
                                        LogImportError(record, new ImportMessage {
                                            Type = ImportMessageTypeEnum.Error,
                                            Field = nameof(record.Customer),
                                            Message = $"You are matching {CustomerLookup.TypeStringPlural} to {SalesOrderLookup.TypeStringPlural} based on {nameof(record.Customer.AccountNumber)} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                        });
                                    }
                                    fieldFilter.Property = nameof(record.Customer.AccountNumber);
                                    fieldFilter.Value = record.Customer.AccountNumber;
                                    break;
                                case MatchCustomersEnum.Name:
                                    if (String.IsNullOrEmpty(record.Customer.Name)) {
                                        LogImportError(record, new ImportMessage {
                                            Type = ImportMessageTypeEnum.Error,
                                            Field = nameof(record.Customer),
                                            Message = $"You are matching {CustomerLookup.TypeStringPlural} to {SalesOrderLookup.TypeStringPlural} based on {nameof(record.Customer.Name)} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                        });
                                    }
                                    fieldFilter.Property = nameof(record.Customer.Name);
                                    fieldFilter.Value = record.Customer.Name;
                                    break;
                            }
                            filter.Filters.Add(fieldFilter);
                            // Setting And on every pass gives the same result as setting it once.
                            filter.FilterType = FilterTypeEnum.And;
                        }
                        result = m_CustomerLookup.FromFields(filter);
                    }
                    else {
                        // With exactly one field, a single-field lookup is used instead of a
                        // filter list.
                        switch (MatchCustomersOn[0]) {
                            case MatchCustomersEnum.AccountNumber:
                                if (String.IsNullOrEmpty(record.Customer.AccountNumber)) {
                                    LogImportError(record, new ImportMessage {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = nameof(record.Customer),
                                        Message = $"You are matching {CustomerLookup.TypeStringPlural} to {SalesOrderLookup.TypeStringPlural} based on {nameof(record.Customer.AccountNumber)} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                    });
                                }
                                result = m_CustomerLookup.FromField("AccountNumber", record.Customer.AccountNumber);
                                break;
                            case MatchCustomersEnum.Name:
                                if (String.IsNullOrEmpty(record.Customer.Name)) {
                                    LogImportError(record, new ImportMessage {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = nameof(record.Customer),
                                        Message = $"You are matching {CustomerLookup.TypeStringPlural} to {SalesOrderLookup.TypeStringPlural} based on {nameof(record.Customer.Name)} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                    });
                                }
                                result = m_CustomerLookup.FromField("Name", record.Customer.Name);
                                break;
                        }

                    }
                }


            }

            // Reached when the key, the ID and the field matching all found nothing, or were
            // skipped.
            if (!result.HasValue) {
                if (!AutoCreateCustomers) {
                    LogImportError(record, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(record.Customer),
                        Message = $"No matching customer found and you have auto create customers disabled."
                    });
                }
                else {
                    // A customer without a name takes the name from the invoice's ship-to address.
                    if (String.IsNullOrEmpty(record.Customer.Name) && record.ShipToAddress != null) record.Customer.Name = record.ShipToAddress.Name;
                    var customer = (Connection.Company as Sage.Peachtree.API.Company).Factories.CustomerFactory.Create();
                    if (customer.IsAdded) {
                        // Only an empty ID is filled in; with auto-generation off, an error is
                        // logged against the customer record and creation carries on.
                        if (String.IsNullOrEmpty(customer.ID)) {
                            if (AutoGenerateAccountId) {
                                record.Customer.Id = AutoGenerateCustomerAccountReference(record.Customer);
                                customer.ID = record.Customer.Id;
                            }
                            else {
                                LogImportError(record.Customer, new ImportMessage {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Customer.Id",
                                    Message = $"Field requires a value."
                                });
                            }
                        }
                    }
                    customer.Name = record.Customer.Name;
                    customer.AccountNumber = record.Customer.AccountNumber;
                    customer.IsInactive = false;

                    // The invoice's ship-to address becomes the new customer's bill-to contact.
                    if (record.ShipToAddress != null) {
                        SetBillToContact(record.ShipToAddress, customer.BillToContact);
                    }

                    // Validate and Save can both raise a ValidationException; either is caught
                    // here so that every problem can be logged against the customer record.
                    Sage.Peachtree.API.Exceptions.ValidationException validationException = null;
                    try {
                        // If Validate returns false without throwing, nothing is saved or logged
                        // here, and the result stays without a value.
                        if (customer.Validate()) {

                            try {
                                customer.Save();
                                // Stores the new customer's key against its ExternalId and the
                                // parent id in RunTime.Truth, the same store the GetInternalId
                                // call above reads.
                                record.Customer.Key = customer.Key.Guid.ToString();
                                RunTime.Truth.InsertRecord(record.Customer, record.Customer.Key, record.Customer.ExternalId, Parent.Id);
                                // The saved customer is looked up again by ID so the caller gets
                                // the same kind of lookup result as for a matched customer.
                                result = m_CustomerLookup.FromField("ID", customer.ID);
                            }
                            catch (Sage.Peachtree.API.Exceptions.ValidationException ex) {
                                validationException = ex;
                            }
                        }
                    }
                    catch (Sage.Peachtree.API.Exceptions.ValidationException ex) {
                        validationException = ex;
                    }
                    if (validationException != null) {
                        foreach (var problem in validationException.ProblemList) {
                            // The problem's severity is cast straight to ImportMessageTypeEnum, so
                            // their numeric values are taken to line up.
                            LogImportError(record.Customer, new ImportMessage {
                                Type = (ImportMessageTypeEnum)problem.Severity,
                                Field = problem.PropertyName,
                                Message = problem.Message,
                            });
                        }

                    }


                }
            }

            // After a successful creation, the result points to the newly created customer.
            return result;
        }

        /// <summary>
        /// Adds one Sage line for a record line. The line is skipped, with an error logged, only
        /// when an inventory item ID is given, no item has that ID, and AutoCreateInventoryItems is
        /// off. Lines with no item reference are always added.
        /// </summary>
        private void ProcessLine(Sage.Peachtree.API.SalesInvoice salesInvoice, SalesInvoiceLine salesInvoiceLine) {
            var hasInventoryItemReference = (salesInvoiceLine.InventoryItemReference != null);
            // The lookup result is null when there is no item reference; every later use is
            // guarded by hasInventoryItemReference.
            var inventoryItemResult = hasInventoryItemReference ? m_InventoryItemLookup.FromField("ID", salesInvoiceLine.InventoryItemReference) : null;
            if (!hasInventoryItemReference || inventoryItemResult.HasValue || AutoCreateInventoryItems) {
                Sage.Peachtree.API.InventoryItem inventoryItem = null;
                if (hasInventoryItemReference) {
                    if (!inventoryItemResult.HasValue && AutoCreateInventoryItems) {
                        // After the item is created, it is looked up again so that
                        // inventoryItemResult refers to the new item.
                        AutoCreateInventoryItem(salesInvoiceLine, true);
                        inventoryItemResult = m_InventoryItemLookup.FromField("ID", salesInvoiceLine.InventoryItemReference);
                    }
                    // Loads the full item object by its Guid, because the description and sales
                    // account below are read from it.
                    var key = EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemResult.EntityReference.Guid);
                    inventoryItem = (Connection.Company as Sage.Peachtree.API.Company).Factories.InventoryItemFactory.Load(key);
                }


                var salesInvoiceSalesLine = salesInvoice.AddSalesLine();
                if (salesInvoiceLine.Quantity != null) {
                    salesInvoiceSalesLine.Quantity = salesInvoiceLine.Quantity.Value;
                }

                // Only lines with an item get the item reference and the SetGlAccount call; other
                // lines rely on their own account and description.
                if (hasInventoryItemReference) {
                    salesInvoiceSalesLine.InventoryItemReference = inventoryItemResult.EntityReference;
                    SetGlAccount(salesInvoiceLine, inventoryItemResult, m_AccountLookup);

                }

                // The item's description is used only when the line has none, and it is written
                // back to the record line as well.
                if (salesInvoiceLine.Description == null && inventoryItem != null) {
                    salesInvoiceLine.Description = inventoryItem.Description;
                }
                salesInvoiceSalesLine.Description = salesInvoiceLine.Description;

                if (salesInvoiceLine.AccountReference != null) {
                    var accountResult = m_AccountLookup.FromField("ID", salesInvoiceLine.AccountReference);
                    if (accountResult.HasValue) {
                        salesInvoiceSalesLine.AccountReference = accountResult.Reference;
                    }
                    else {
                        LogImportError(salesInvoiceLine, new ImportMessage {
                            Type = ImportMessageTypeEnum.Error,
                            Field = nameof(salesInvoiceLine.AccountReference),
                            Message = $"No account with {"ID"} '{salesInvoiceLine.AccountReference}' was found."
                        });
                    }
                }
                else {
                    // no account reference was defined so we need to get it from the inventory item or service type.
                    EntityReference<Account> accountReference = null;

                    if (inventoryItem != null) {
                        // Each item class exposes SalesAccountReference on its own, so the item is
                        // matched by type; an item of any other type leaves the account unset.
                        switch (inventoryItem) {
                            case StockItem stockItem:
                                accountReference = stockItem.SalesAccountReference;
                                break;

                            case ActivityItem activityItem:
                                accountReference = activityItem.SalesAccountReference;
                                break;

                            case AssemblyItem assemblyItem:
                                accountReference = assemblyItem.SalesAccountReference;
                                break;

                            case ChargeItem chargeItem:
                                accountReference = chargeItem.SalesAccountReference;
                                break;

                            case LaborItem laborItem:
                                accountReference = laborItem.SalesAccountReference;
                                break;

                            case MasterStockItem masterStockItem:
                                accountReference = masterStockItem.SalesAccountReference;
                                break;

                            case NonStockItem nonStockItem:
                                accountReference = nonStockItem.SalesAccountReference;
                                break;

                            case ServiceItem serviceItem:
                                accountReference = serviceItem.SalesAccountReference;
                                break;

                            case SerializedAssemblyItem serializedAssemblyItem:
                                accountReference = serializedAssemblyItem.SalesAccountReference;
                                break;

                            case SerializedStockItem serializedStockItem:
                                accountReference = serializedStockItem.SalesAccountReference;
                                break;

                            case SubStockItem subStockItem:
                                accountReference = subStockItem.SalesAccountReference;
                                break;

                        }

                    }

                    // When an account is found, the record line also gets that account's ID, so
                    // the record shows the account that was used.
                    if (accountReference != default(EntityReference<Account>)) {
                        salesInvoiceSalesLine.AccountReference = accountReference;
                        salesInvoiceLine.AccountReference = accountReference.Load(Connection.Company as Sage.Peachtree.API.Company).ID;
                    }

                }

                if (salesInvoiceLine.UnitPrice != null) {
                    salesInvoiceSalesLine.UnitPrice = salesInvoiceLine.UnitPrice.Value;
                }
                if (salesInvoiceLine.SalesTaxType != null) {
                    salesInvoiceSalesLine.SalesTaxType = salesInvoiceLine.SalesTaxType.Value;
                }

                // Amount is always recomputed from price and quantity and rounded to cents, with
                // halves rounded away from zero. For example, quantity 2 at 1.2345 gives 2.469,
                // which becomes 2.47, and an exact 0.125 becomes 0.13 rather than the even 0.12.
                salesInvoiceSalesLine.Amount = Math.Round(salesInvoiceSalesLine.UnitPrice * salesInvoiceSalesLine.Quantity, 2, MidpointRounding.AwayFromZero);

                // A null or empty job reference leaves the line's job unset.
                if (string.IsNullOrEmpty(salesInvoiceLine.JobReference) == false) {
                    var jobLookup = m_JobLookup.FromField("ID", salesInvoiceLine.JobReference);
                    if (jobLookup.HasValue) {
                        salesInvoiceSalesLine.JobReference = jobLookup.Reference;
                    }
                    else {
                        LogImportError(salesInvoiceLine, new ImportMessage {
                            Type = ImportMessageTypeEnum.Error,
                            Field = nameof(salesInvoiceLine.JobReference),
                            Message = $"No job with {"ID"} '{salesInvoiceLine.JobReference}' was found."
                        });
                    }

                }


            }
            else {
                // Reached only when the item ID was given but not found and auto-creation is off;
                // the line is not added to the invoice.
                if (hasInventoryItemReference) {
                    LogImportError(salesInvoiceLine, new ImportMessage {
                        Type = ImportMessageTypeEnum.Error,
                        Field = nameof(salesInvoiceLine.InventoryItemReference),
                        Message = $"No inventory item with {"ID"} '{salesInvoiceLine.InventoryItemReference}' was found."
                    });
                }
            }
        }
        /// <summary>
        /// Runs just before validation. An invoice still without a number, including one whose
        /// number was rejected as a duplicate, takes the next sales invoice number when
        /// auto-generation is on. The number is written to both the Sage invoice and the record so
        /// the record reports the number used.
        /// </summary>
        public override void BeforeValidate(SalesInvoice quaberiaRecord, Sage.Peachtree.API.SalesInvoice sageRecord) {

            if (string.IsNullOrEmpty(sageRecord.ReferenceNumber) && AutoGenerateReferenceNumbers) {
                sageRecord.ReferenceNumber = quaberiaRecord.ReferenceNumber = (Connection.Company as Sage.Peachtree.API.Company).Services.ReferenceNumber.TakeNextSalesInvoiceNumber();
            }
        }
    }
}
