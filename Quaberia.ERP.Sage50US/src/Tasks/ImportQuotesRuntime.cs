/*
 * Turns one imported quote record into a Sage 50 US quote, resolving the customer, sales
 * representative, accounts, tax code, jobs and inventory items through lookup fields the class
 * inherits, plus the quote lookup opened in Connect. ProcessRecord first finds or creates the
 * customer, then fills the header fields, letting the customer supply any that are missing, and
 * then adds each line through ProcessLine. A failed lookup is logged as an import error rather
 * than thrown, so the quote object is still returned with whatever could be set. BeforeValidate
 * runs later and gives the quote the company's next quote number if it still has none.
 */
using System;
using System.Linq;
using System.IO;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Exceptions;

namespace Quaberia.ERP.Sage50US.Tasks
{
    class ImportQuotesRuntime : BaseImportSalesDocumentRuntime<Quaberia.ERP.Sage50US.Objects.Quote, Sage.Peachtree.API.Quote>
    {
        /// <summary>
        /// Used only to detect duplicate reference numbers in ProcessRecord; it stays null until
        /// Connect succeeds, so ProcessRecord must not run on a runtime that has not connected.
        /// </summary>
        private QuoteLookup m_QuoteLookup = null;

        ~ImportQuotesRuntime()
        {
            m_QuoteLookup = null;
        }

        public override bool Connect()
        {
            bool result = base.Connect();

            // The quote lookup needs the live company object, so it is only opened when the base
            // connection, and with it Connection.Company, is in place.
            if (result)
            {
                m_QuoteLookup = ((Sage.Peachtree.API.Company)Connection.Company).QuoteLookup();
            }

            return result;
        }

        public override Sage.Peachtree.API.Quote ProcessRecord(Quaberia.ERP.Sage50US.Objects.Quote record)
        {
            // The quote is created before any lookup so every branch below writes into the same
            // object; it is returned even when errors were logged along the way.
            Sage.Peachtree.API.Quote peachQuote = ((Sage.Peachtree.API.Company)Connection.Company).Factories.QuoteFactory.Create();

            // This empty result stays in place when no stored mapping is found, and the HasValue
            // checks below then treat the customer as not yet found.
            CustomerLookupResult customerResult = new CustomerLookupResult();
            // Without an explicit customer ID, RunTime.Truth is asked for the internal key
            // recorded earlier for this external account under this parent task; the same store is
            // written when a customer is auto-created further down, so a second quote for the same
            // external account finds that customer here.
            if (record.CustomerReference == null)
            {
                // search for one with this account external key...
                var currentInternalId = RunTime.Truth.GetInternalId(new Quaberia.ERP.Sage50US.Objects.Customer(), record.AccountExternalId, Parent.Id);

                if (currentInternalId != null)
                {
                    // found existing...
                    customerResult = m_CustomerLookup.FromKey(currentInternalId);
                }
            }
            else
            {
                // lookup customer on id
                customerResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
            }            

            // if not found then check the match on setting, create if needed...
            if (!customerResult.HasValue)
            {
                // if we are matching on anything...
                if (MatchCustomersOn != null
                    && MatchCustomersOn.Count > 0)
                {
                    // filter on more than one...
                    if (MatchCustomersOn.Count > 1)
                    {
                        // With two or more match fields every filter must hold, since the list is
                        // AND-combined; matching on AccountNumber and Name finds only a customer
                        // whose account number and name both equal the record's values.
                        var filterList = new FieldFilterList();
                        foreach (var eachFilter in MatchCustomersOn)
                        {
                            var inventoryFilter = new FieldFilter();
                            switch (eachFilter)
                            {
                                case MatchCustomersEnum.AccountNumber:
                                    // A missing value is logged, but the filter is still added
                                    // with the empty value and the search goes on, so the record
                                    // fails later if nothing matches.
                                    if (String.IsNullOrEmpty(record.Customer.AccountNumber))
                                    {
                                        LogImportError(record, new ImportMessage()
                                        {
                                            Type = ImportMessageTypeEnum.Error,
                                            Field = "Customer",
                                            Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "AccountNumber")
                                        });
                                    }

                                    inventoryFilter.Property = "AccountNumber";
                                    inventoryFilter.Value = record.Customer.AccountNumber;
                                    break;
                                case MatchCustomersEnum.Name:
                                    if (String.IsNullOrEmpty(record.Customer.Name))
                                    {
                                        LogImportError(record, new ImportMessage()
                                        {
                                            Type = ImportMessageTypeEnum.Error,
                                            Field = "Customer",
                                            Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "Name")
                                        });
                                    }

                                    inventoryFilter.Property = "Name";
                                    inventoryFilter.Value = record.Customer.Name;
                                    break;
                            }
                            filterList.Filters.Add(inventoryFilter);
                            filterList.FilterType = FilterTypeEnum.And;
                        }
                        // One combined search runs only after all filters are built.
                        customerResult = m_CustomerLookup.FromFields(filterList);
                    }
                    else
                    {
                        // A single match field skips the filter list and uses a plain field
                        // lookup.
                        switch (MatchCustomersOn[0])
                        {
                            case MatchCustomersEnum.AccountNumber:
                                if (String.IsNullOrEmpty(record.Customer.AccountNumber))
                                {
                                    LogImportError(record, new ImportMessage()
                                    {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = "Customer",
                                        Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "AccountNumber")
                                    });
                                }

                                customerResult = m_CustomerLookup.FromField("AccountNumber", record.Customer.AccountNumber);
                                break;
                            case MatchCustomersEnum.Name:
                                if (String.IsNullOrEmpty(record.Customer.Name))
                                {
                                    LogImportError(record, new ImportMessage()
                                    {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = "Customer",
                                        Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "Name")
                                    });
                                }
                                customerResult = m_CustomerLookup.FromField("Name", record.Customer.Name);
                                break;
                        }
                    }
                }
            }

            // Reached when neither the ID, the stored mapping nor the match fields found a
            // customer.
            if (!customerResult.HasValue)
            {
                if (AutoCreateCustomers == false)
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "Customer",
                        Message = String.Format("No matching customer found and you have auto create customers disabled.")
                    });
                }
                else
                {
                    // A customer with no name takes the ship-to name, so a quote that carries only
                    // an address can still create a named customer.
                    if (String.IsNullOrEmpty(record.Customer.Name) && record.ShipToAddress != null)
                        record.Customer.Name = record.ShipToAddress.Name;

                    var newCustomer = ((Sage.Peachtree.API.Company)Connection.Company).Factories.CustomerFactory.Create();
                    // An ID is only handled for a newly added customer whose ID is empty; with
                    // AutoGenerateAccountId off this is logged against the customer and the save
                    // below is still attempted.
                    if (newCustomer.IsAdded)
                    {
                        if (String.IsNullOrEmpty(newCustomer.ID))
                        {
                            if (AutoGenerateAccountId)
                            {
                                // The generated ID is written back to the record too, so the
                                // mapping stored after the save carries it.
                                record.Customer.Id = AutoGenerateCustomerAccountReference(record.Customer);
                                newCustomer.ID = record.Customer.Id;
                            }
                            else
                            {
                                LogImportError(record.Customer, new ImportMessage()
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Customer.Id",
                                    Message = "Field requires a value."
                                });
                            }
                        }
                    }

                    // These fields are copied whether or not an ID could be set; Validate or Save
                    // then report any remaining problem.
                    newCustomer.Name = record.Customer.Name;
                    newCustomer.AccountNumber = record.Customer.AccountNumber;
                    newCustomer.IsInactive = false;
                    if (record.ShipToAddress != null)
                    {
                        SetBillToContact(record.ShipToAddress, newCustomer.BillToContact);
                    }

                    // A ValidationException can come from Validate or from Save; both land here so
                    // the problems are logged in one place.
                    Sage.Peachtree.API.Exceptions.ValidationException exp = null;
                    try
                    {
                        // If Validate returns false without throwing, nothing is saved and nothing
                        // is logged here; customerResult stays empty and the generic
                        // could-not-create-or-match error below is logged instead.
                        if (newCustomer.Validate())
                        {
                            try
                            {
                                newCustomer.Save();

                                // The Sage key is recorded in RunTime.Truth next to the external
                                // ID, which is what lets the stored-mapping lookup near the top of
                                // this method find this customer for later quotes.
                                record.Customer.Key = newCustomer.Key.Guid.ToString();

                                RunTime.Truth.InsertRecord(record.Customer, record.Customer.Key, record.Customer.ExternalId, Parent.Id);
                                // The saved customer is looked up again by ID so the result
                                // carries the Reference that is set on the quote below.
                                customerResult = m_CustomerLookup.FromField("ID", newCustomer.ID);
                            }
                            catch (Sage.Peachtree.API.Exceptions.ValidationException ex)
                            {
                                exp = ex;
                            }
                        }
                    }
                    catch (Sage.Peachtree.API.Exceptions.ValidationException ex)
                    {
                        exp = ex;
                    }

                    if (exp != null)
                    {
                        // Each Sage problem becomes one import message on the customer; its
                        // severity is cast straight to ImportMessageTypeEnum by numeric value.
                        foreach (var problem in exp.ProblemList)
                        {
                            LogImportError(record.Customer, new ImportMessage()
                            {
                                Type = (ImportMessageTypeEnum)problem.Severity,
                                Field = problem.PropertyName,
                                Message = problem.Message
                            });
                        }
                    }
                }
            }

            // Customer defaults are copied into the record rather than straight into the quote, so
            // they pass through the same assignment and lookup code below as values supplied in
            // the import.
            if (customerResult.HasValue)
            {
                // ok we got a customer...
                Sage.Peachtree.API.Customer customer = customerResult.Value;
                peachQuote.CustomerReference = customerResult.Reference;

                // inherit from the customer if not provided...
                if (record.ShipToAddress == null)
                {
                    record.ShipToAddress = customer.ShipToContact.GetNameAndAddress();
                }
                if (record.ShipVia == null)
                {
                    record.ShipVia = customer.ShipVia;
                }
                if (record.SalesRepresentativeReference == null)
                {
                    // The customer's representative reference is turned back into an ID string
                    // here, which is looked up again by ID further down before it is set on the
                    // quote.
                    record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id;
                }
                if (record.SalesTaxCodeReference == null)
                {
                    // The tax code is inherited only when the customer's bill-to address has a
                    // non-empty one; otherwise the quote gets no tax code from this step.
                    if (!String.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode))
                    {
                        record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
                    }
                }
            }
            else
            {
                // we could not match or create a customer...
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Customer",
                    Message = String.Format("Could not create or match a customer based on your data and settings.")
                });
            }

            // ship to...
            if (record.ShipToAddress != null)
            {
                SetNameAndAddress(peachQuote.ShipToAddress, record.ShipToAddress);
            }

            // date...
            if (!record.Date.HasValue)
            {
                // A missing date becomes the current local time and is written back to the record
                // as well as to the quote.
                record.Date = DateTime.Now;
            }
            peachQuote.Date = record.Date.Value;

            if (record.GoodThroughDate.HasValue)
            {
                peachQuote.GoodThroughDate = record.GoodThroughDate;
            }

            if (!String.IsNullOrEmpty(record.ReferenceNumber))
            {
                // A reference number already used by an existing quote is logged as a duplicate
                // and not copied, so the quote keeps no number from the import and BeforeValidate
                // assigns one if the field is empty.
                QuoteLookupResult quoteInvoiceResult = m_QuoteLookup.FromField("ReferenceNumber", record.ReferenceNumber);
                if (quoteInvoiceResult.HasValue)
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
                    peachQuote.ReferenceNumber = record.ReferenceNumber;
                }
            }

            if (record.IsDropShip.HasValue)
            {
                peachQuote.DropShip = record.IsDropShip.Value;
            }

            if (record.CustomerPurchaseOrderNumber != null)
            {
                peachQuote.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            }

            if (record.ShipVia != null)
            {
                peachQuote.ShipVia = record.ShipVia;
            }

            if (record.SalesRepresentativeReference != null)
            {
                EmployeeLookupResult employeeResult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
                if (employeeResult.HasValue)
                {
                    peachQuote.SalesRepresentativeReference = employeeResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "SalesRepresentativeReference",
                        Message = String.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference)
                    });
                }
            }
            // With no account given, the receivables account reference held by the base class is
            // used and written back to the record, so the lookup below always has an ID to search.
            if (record.AccountReference == null)
            {
                // we have to tell him some account somewhere...
                record.AccountReference = m_receivablesAccountReference;
            }

            AccountLookupResult accountResult = m_AccountLookup.FromField("ID", record.AccountReference);
            if (accountResult.HasValue)
            {
                peachQuote.AccountReference = accountResult.Reference;
            }
            else
            {
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "AccountReference",
                    Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference)
                });
            }

            // Lines are added in input order, and each line logs its own errors against the line
            // rather than the quote.
            foreach (Quaberia.ERP.Sage50US.Objects.QuoteLine eachLine in record.QuoteLines)
            {
                ProcessLine(peachQuote, eachLine);
            }

            // The tax code comes from the import or from the customer's bill-to address above, and
            // must resolve to an existing code by ID.
            if (record.SalesTaxCodeReference != null)
            {
                SalesTaxCodeLookupResult result = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
                if (result.HasValue)
                {
                    peachQuote.SalesTaxCodeReference = result.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "SalesTaxCodeReference",
                        Message = String.Format("No {0} with {1} '{2}' was found.", "tax code", "ID", record.SalesTaxCodeReference)
                    });
                }
            }

            if (record.FreightAmount.HasValue)
            {
                peachQuote.FreightAmount = record.FreightAmount.Value;
            }
            // The freight account is checked separately from the main account; a missing one only
            // logs an error and leaves the quote's freight account unset.
            if (record.FreightAccountReference != null)
            {
                AccountLookupResult accountResult2 = m_AccountLookup.FromField("ID", record.FreightAccountReference);
                if (accountResult2.HasValue)
                {
                    peachQuote.FreightAccountReference = accountResult2.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "FreightAccountReference",
                        Message = String.Format("No {0} with {1} '{2}' was found.", "freight account", "ID", record.FreightAccountReference)
                    });
                }
            }
            if (record.CustomerNote != null)
            {
                peachQuote.CustomerNote = record.CustomerNote;
            }

            if (record.PrintCustomerNoteAfterLineItems.HasValue)
            {
                peachQuote.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value;
            }
            if (record.StatementNote != null)
            {
                peachQuote.StatementNote = record.StatementNote;
            }
            if (record.InternalNote != null)
            {
                peachQuote.InternalNote = record.InternalNote;
            }

            return peachQuote;
        }

        /// <summary>
        /// Adds one quote line for an inventory item found by ID, creating the item first when
        /// AutoCreateInventoryItems is on; optional fields are only set when present, and an item
        /// that still cannot be found adds no line.
        /// </summary>
        private void ProcessLine(Sage.Peachtree.API.Quote quote, Quaberia.ERP.Sage50US.Objects.QuoteLine quoteLine)
        {
            /////////////////////////////////////////////////////////////////////////////////////////////
            // get the item...
            InventoryItemLookupResult inventoryItemResult = m_InventoryItemLookup.FromField("ID", quoteLine.InventoryItemReference);
            // After auto-creation the item is looked up again by the same ID, since the earlier
            // result was empty.
            if (!inventoryItemResult.HasValue && AutoCreateInventoryItems)
            {
                AutoCreateInventoryItem(quoteLine, true);
                inventoryItemResult = m_InventoryItemLookup.FromField("ID", quoteLine.InventoryItemReference);
            }

            /////////////////////////////////////////////////////////////////////////////////////////////
            // create the line item...            
            if (inventoryItemResult.HasValue)
            {
                Sage.Peachtree.API.QuoteLine peachQuoteLine = quote.AddLine();
                if (quoteLine.Quantity.HasValue)
                {
                    peachQuoteLine.Quantity = quoteLine.Quantity.Value;
                }
                peachQuoteLine.InventoryItemReference = inventoryItemResult.EntityReference;

                // GL account...
                SetGlAccount(quoteLine, inventoryItemResult, m_AccountLookup);

                // With no description in the import, the item is loaded from Sage and its
                // description copied, so every line shows some text.
                if (quoteLine.Description != null)
                {
                    peachQuoteLine.Description = quoteLine.Description;
                }
                else
                {
                    // copy the description from the inventory item...
                    var invRef = EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemResult.EntityReference.Guid);
                    peachQuoteLine.Description = ((Sage.Peachtree.API.Company)Connection.Company).Factories.InventoryItemFactory.Load(invRef).Description;

                }
                if (quoteLine.AccountReference != null)
                {
                    AccountLookupResult accountResult = m_AccountLookup.FromField("ID", quoteLine.AccountReference);
                    if (accountResult.HasValue)
                    {
                        peachQuoteLine.AccountReference = accountResult.Reference;
                    }
                    else
                    {
                        LogImportError(quoteLine, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "AccountReference",
                            Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", quoteLine.AccountReference)
                        });
                    }
                }
                if (quoteLine.UnitPrice.HasValue)
                {
                    peachQuoteLine.UnitPrice = quoteLine.UnitPrice.Value;
                }
                if (quoteLine.SalesTaxType.HasValue)
                {
                    peachQuoteLine.SalesTaxType = quoteLine.SalesTaxType.Value;
                }

                // The amount is recomputed from the values now on the Sage line, not from the
                // import: a unit price of 2.50 and a quantity of 4 give 10.00, and an unset price
                // or quantity leaves the line's own default in the product.
                peachQuoteLine.Amount = peachQuoteLine.UnitPrice * peachQuoteLine.Quantity;

                // An empty job reference is skipped; a non-empty one must match an existing job by
                // ID or is logged.
                if (string.IsNullOrEmpty(quoteLine.JobReference) == false)
                {
                    JobLookupResult jobResult = m_JobLookup.FromField("ID", quoteLine.JobReference);
                    if (jobResult.HasValue)
                    {
                        peachQuoteLine.JobReference = jobResult.Reference;
                    }
                    else
                    {
                        LogImportError(quoteLine, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "JobReference",
                            Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", quoteLine.JobReference)
                        });
                    }
                }
            }
            else
            {
                // The line is dropped and the error logged, while the remaining lines of the quote
                // are still processed.
                LogImportError(quoteLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "InventoryItemReference",
                    Message = String.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", quoteLine.InventoryItemReference)
                });
            }
        }

        /// <summary>
        /// Runs for the quote built by ProcessRecord; a quote with no reference number, whether
        /// none was given or a duplicate was rejected, gets the next number from the company's
        /// numbering service.
        /// </summary>
        public override void BeforeValidate(Quaberia.ERP.Sage50US.Objects.Quote quaberiaRecord, Sage.Peachtree.API.Quote sageRecord)
        {
            if (String.IsNullOrEmpty(sageRecord.ReferenceNumber))
            {
                // Both the Sage quote and the import record receive the same new number, so the
                // record reports the number the quote was saved under.
                sageRecord.ReferenceNumber =
                    quaberiaRecord.ReferenceNumber = ((Sage.Peachtree.API.Company)Connection.Company).Services.ReferenceNumber.TakeNextQuoteNumber();
            }
        }
    }
}
