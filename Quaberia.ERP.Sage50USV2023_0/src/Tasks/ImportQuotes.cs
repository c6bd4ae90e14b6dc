/*
 * Defines the Import Quotes workflow task and the runtime that turns each imported quote into a
 * new Sage 50 quote. ImportQuotes copies its settings into an ImportQuotesRuntime and hands
 * control to Run; the runtime's Connect must succeed first so that the quote lookup exists.
 * ProcessRecord resolves a customer by reference, by stored external ID, by configured match
 * fields or by creating one, fills missing quote fields from that customer, then copies the header
 * fields and adds lines through ProcessLine. BeforeValidate assigns the next Sage quote number
 * when none was set. Errors are logged per field and processing continues.
 */
using System;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Sage.Peachtree.API.Exceptions;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quote = Quaberia.ERP.Sage50USV2023_0.Objects.Quote;
using QuoteLine = Quaberia.ERP.Sage50USV2023_0.Objects.QuoteLine;
using Customer = Quaberia.ERP.Sage50USV2023_0.Objects.Customer;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    [Task("Import Quotes", "Workflow")]
    [HelpLink("sage-50-us/import-quotes.html")]
    public class ImportQuotes : BaseImportSalesDocument
    {
        /// <summary>
        /// Sets the display name and the default success and fail file names that RunInternal
        /// passes on to the runtime.
        /// </summary>
        public ImportQuotes()
        {
            Name = "Import Quotes";
            SuccessFile.Value = "sage_50_us_import_quotes_success.xml";
            FailFile.Value = "sage_50_us_import_quotes_fail.xml";
        }

        /// <summary>
        /// Every setting the runtime reads is copied here, so a new task option has no effect until
        /// it is also passed in this initializer.
        /// </summary>
        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            var runtime = new ImportQuotesRuntime()
            {
                InputFile = this.InputFile,
                SuccessFile = this.SuccessFile,
                FailFile = this.FailFile,
                PreventDuplicates = this.PreventDuplicates,
                AutoCreateCustomers = this.AutoCreateCustomers,
                AutoGenerateAccountId = this.AutoGenerateAccountId,
                MatchCustomersOn = this.MatchCustomersOn,
                AutoCreateInventoryItems = this.AutoCreateInventoryItems,
                UseItemGlAccount = this.UseItemGlAccount
            };

            return runtime.Run<ImportQuotes>(this, progress, log, input);
        }
    }

    /// <summary>
    /// Builds Sage quotes from imported Quote records; ProcessRecord creates a new quote each time,
    /// so there is no update path.
    /// </summary>
    class ImportQuotesRuntime : BaseImportSalesDocumentRuntime<Quote, Sage.Peachtree.API.Quote>
    {
        /// <summary>
        /// Null until Connect succeeds; used only to check imported reference numbers for
        /// duplicates.
        /// </summary>
        private QuoteLookup m_QuoteLookup;

        ~ImportQuotesRuntime()
        {
            m_QuoteLookup = null;
        }

        public override bool Connect()
        {
            var result = base.Connect();

            // The quote lookup comes from the connected company, so it is built only after the
            // base connection succeeds.
            if (result)
            {
                m_QuoteLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).QuoteLookup();
            }

            return result;
        }

        /// <summary>
        /// The quote is created through the factory rather than looked up. Customer resolution
        /// tries these steps in order, each running only while customerLookup has no value:
        /// internal key from the external ID when CustomerReference is null, ID match when it is
        /// set, the configured match fields, then auto-creation.
        /// </summary>
        public override Sage.Peachtree.API.Quote ProcessRecord(Quote record)
        {
            var sageRecord = ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.QuoteFactory.Create();

            // Starts empty, so the HasValue checks below fail when neither the reference nor the
            // external ID path finds a customer.
            var customerLookup = new CustomerLookupResult();

            // What if the customer lookup is blank?
            if (record.CustomerReference == null)
            {
                // we have customer data on the record, so look for an existing record
                var internalCustomer = Core.RunTime.Truth.GetInternalId(new Customer(), record.AccountExternalId, Parent.Id);

                // When no internal ID is found, customerLookup stays empty and the matching steps
                // below take over.
                if (internalCustomer != null)
                {
                    customerLookup = m_CustomerLookup.FromKey(internalCustomer);
                }
            }
            else if (record.CustomerReference != null)
            {
                // CustomerReference is matched against the customer's ID field.
                customerLookup = m_CustomerLookup.FromField("ID", record.CustomerReference);
            }

            // If we haven't found a customer yet and we have a matching list, lets try finding one
            if (!customerLookup.HasValue && MatchCustomersOn != null && MatchCustomersOn.Count > 0)
            {
                // With two or more match fields, all filters are combined with And, so a customer
                // must match every field; with exactly one field a single FromField lookup is used
                // instead.
                if (MatchCustomersOn.Count > 1)
                {
                    var filterList = new FieldFilterList();

                    foreach (var matchOn in MatchCustomersOn)
                    {
                        var filter = new FieldFilter();

                        switch (matchOn)
                        {
                            case MatchCustomersEnum.AccountNumber:
                                // A missing AccountNumber is logged as an error, but the filter is
                                // still added with the empty value and the lookup still runs.
                                if (record.Customer.AccountNumber == "" || record.Customer.AccountNumber == null)
                                {
                                    LogImportError(record, new ImportMessage()
                                    {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = "Customer",
                                        Message = $"You are matching {"sales orders to customers"} based on {"AccountNumber"} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                    });
                                }

                                filter.Property = "AccountNumber";
                                filter.Value = record.Customer.AccountNumber;
                                break;
                            case MatchCustomersEnum.Name:
                                if (record.Customer.Name == "" || record.Customer.Name == null)
                                {
                                    LogImportError(record, new ImportMessage()
                                    {
                                        Type = ImportMessageTypeEnum.Error,
                                        Field = "Customer",
                                        Message = $"You are matching {"sales orders to customers"} based on {"Name"} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                    });
                                }

                                filter.Property = "Name";
                                filter.Value = record.Customer.Name;
                                break;
                        }

                        filterList.Filters.Add(filter);
                        filterList.FilterType = FilterTypeEnum.And;
                    }

                    // One lookup over the whole filter list, using the And set inside the loop.
                    customerLookup = m_CustomerLookup.FromFields(filterList);
                }
                else
                {
                    // A single match field goes straight to FromField with the value from
                    // record.Customer, after the same empty-value error check.
                    var matchOn = MatchCustomersOn[0];

                    switch (matchOn)
                    {
                        case MatchCustomersEnum.AccountNumber:
                            if (record.Customer.AccountNumber == "" || record.Customer.AccountNumber == null)
                            {
                                LogImportError(record, new ImportMessage()
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Customer",
                                    Message = $"You are matching {"sales orders to customers"} based on {"AccountNumber"} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                });
                            }

                            customerLookup = m_CustomerLookup.FromField("AccountNumber", record.Customer.AccountNumber);
                            break;
                        case MatchCustomersEnum.Name:
                            if (record.Customer.Name == "" || record.Customer.Name == null)
                            {
                                LogImportError(record, new ImportMessage()
                                {
                                    Type = ImportMessageTypeEnum.Error,
                                    Field = "Customer",
                                    Message = $"You are matching {"sales orders to customers"} based on {"Name"} but you have not provided a value for this field in your XML. Please check your data and retry the import."
                                });
                            }

                            customerLookup = m_CustomerLookup.FromField("Name", record.Customer.Name);
                            break;
                    }
                }
            }

            // If we still haven't found the customer and we're creating missing customers, give it a go
            if (!customerLookup.HasValue)
            {
                // Without AutoCreateCustomers this error is logged and customerLookup stays empty,
                // so the else branch further down logs a second customer error for the same
                // record.
                if (!AutoCreateCustomers)
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "Customer",
                        Message = $"No matching customer found and you have auto create customers disabled."
                    });
                }
                else
                {
                    // Rather than failing, just set the name to match the shipto name
                    if (string.IsNullOrEmpty(record.Customer.Name) && record.ShipToAddress != null)
                    {
                        // When no customer name is given, the ship-to name is used.
                        record.Customer.Name = record.ShipToAddress.Name;
                    }

                    // The new customer exists only in memory until Validate and Save succeed; if
                    // either fails, customerLookup stays empty.
                    var c = ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.CustomerFactory.Create();

                    // An ID is required: AutoGenerateAccountId generates one and also writes it to
                    // record.Customer.Id; otherwise an error is logged and creation still goes on
                    // to validation.
                    if (c.IsAdded && string.IsNullOrEmpty(c.ID))
                    {
                        if (AutoGenerateAccountId)
                        {
                            record.Customer.Id = AutoGenerateCustomerAccountReference(record.Customer); // Workaround to deliver new-customer ID to handle in code below
                            c.ID = record.Customer.Id;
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

                    // The customer takes the imported name (or the ship-to name filled in above)
                    // and account number and is marked active; ShipToAddress, when present, also
                    // becomes its bill-to contact.
                    c.Name = record.Customer.Name;
                    c.AccountNumber = record.Customer.AccountNumber;
                    c.IsInactive = false;

                    if (record.ShipToAddress != null)
                    {
                        SetBillToContact(record.ShipToAddress, c.BillToContact);
                    }

                    // Validate and Save have separate catches so that a ValidationException from
                    // either lands in one variable and is reported the same way; if Validate
                    // returns false without throwing, nothing is saved and no problems are logged
                    // here.
                    ValidationException validationException = null;

                    try
                    {
                        if (c.Validate())
                        {
                            try
                            {
                                c.Save();

                                // The new customer's Sage key is recorded against its external ID
                                // so the internal-key lookup can find it on later imports.
                                record.Customer.Key = c.Key.Guid.ToString();
                                Core.RunTime.Truth.InsertRecord(record.Customer, record.Customer.Key, record.Customer.ExternalId, this.Parent.Id);
                                // The lookup is repeated by the saved ID so that customerLookup
                                // carries Value and Reference in the same form as on the other
                                // paths.
                                customerLookup = m_CustomerLookup.FromField("ID", c.ID);
                            }
                            catch (ValidationException vex)
                            {
                                validationException = vex;
                            }
                        }
                    }
                    catch (ValidationException vex)
                    {
                        validationException = vex;
                    }

                    if (validationException != null)
                    {
                        // Each Sage validation problem becomes one import message on the customer,
                        // with its severity converted to ImportMessageTypeEnum by numeric value.
                        foreach (ValidationProblem vp in validationException.ProblemList)
                        {
                            LogImportError(record.Customer, new ImportMessage()
                            {
                                Type = (ImportMessageTypeEnum)vp.Severity,
                                Field = vp.PropertyName,
                                Message = vp.Message
                            });
                        }
                    }
                }
            }

            // If the lookup DOES have a value then we are going to map all the pieces of data we need off the customer so
            // we have the correct data for GL and so on. This includes mapping the shipping address, shipping method, sales rep and 
            // the tax code if there is one against the linked customer record in Sage
            if (customerLookup.HasValue)
            {
                var customer = customerLookup.Value;
                // Defaults are written into record, not sageRecord, because the field-copy steps
                // further down read from record; moving this block after them would lose the
                // defaults.
                sageRecord.CustomerReference = customerLookup.Reference;

                // We must have a ShipToAddress
                if (record.ShipToAddress == null) 
                {
                    record.ShipToAddress = customer.ShipToContact.GetNameAndAddress();
                }

                // We must have a ShipVia
                if (record.ShipVia == null)
                {
                    record.ShipVia = customer.ShipVia;
                }

                // We must have an employee
                if (record.SalesRepresentativeReference == null)
                {
                    // The customer's sales representative reference is turned into an employee ID,
                    // so it goes through the same ID lookup below as an imported value.
                    record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id;
                }

                // We must have a tax code, check the sales tax code exists on the customer by reference and that is not empty, 
                // if it is not then use that for our tax code. If it's empty leave it blank and don't add one
                if (record.SalesTaxCodeReference == null && !String.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode))
                {
                    record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
                }
            }
            else
            {
                // Processing continues without a customer, so every other field and line problem
                // is still logged for this record.
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Customer",
                    Message = $"Could not create or match a customer based on your data and settings."
                });
            }

            if (record.ShipToAddress != null)
            {
                SetNameAndAddress(sageRecord.ShipToAddress, record.ShipToAddress);
            }

            // Default to today if no date set. Null is not valid on quotes or sales orders, only invoices can 
            // have a null date as it means the invoice is still in Draft state
            if (!record.Date.HasValue)
            {
                record.Date = DateTime.Now;
            }

            sageRecord.Date = record.Date.Value;

            // A supplied number is checked against existing quotes; on a duplicate the error is
            // logged and the number is not set, leaving BeforeValidate to assign one if the quote
            // still has no number.
            if (!String.IsNullOrEmpty(record.ReferenceNumber))
            {
                var lookupResult = m_QuoteLookup.FromField("ReferenceNumber", record.ReferenceNumber);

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
                sageRecord.DropShip = (bool)record.IsDropShip;
            }

            if (record.CustomerPurchaseOrderNumber != null)
            {
                sageRecord.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            }

            if (record.ShipVia != null)
            {
                sageRecord.ShipVia = record.ShipVia;
            }

            // Either imported or taken from the customer above; a miss logs an error and leaves
            // the quote with no representative.
            if (record.SalesRepresentativeReference != null)
            {
                var lookupResult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);

                if (lookupResult.HasValue)
                {
                    sageRecord.SalesRepresentativeReference = lookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "SalesRepresentativeReference",
                        Message = $"No {"employee"} with {"ID"} '{record.SalesRepresentativeReference}' was found."
                    });
                }
            }

            // no matter what lets set the account reference we needed to support a gl account if it was
            // empty in the xml file and if it was null we couldn't call set account reference
            if (record.AccountReference == null)
            {
                record.AccountReference = m_receivablesAccountReference;
            }

            // After defaulting, the account is resolved by ID; a missing account logs an error and
            // sageRecord.AccountReference is not set.
            var lookup = m_AccountLookup.FromField("ID", record.AccountReference);

            if (lookup.HasValue)
            {
                sageRecord.AccountReference = lookup.Reference;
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

            // Lines are added before the tax code and freight are set; a failing line is logged
            // and skipped while the rest are still added.
            foreach (var line in record.QuoteLines)
            {
                ProcessLine(sageRecord, line);
            }

            // SalesTaxCodeReference may come from the import or from the customer's bill-to
            // address above.
            if (record.SalesTaxCodeReference != null)
            {
                var lookupResult = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);

                if (lookupResult.HasValue)
                {
                    sageRecord.SalesTaxCodeReference = lookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "SalesTaxCodeReference",
                        Message = $"No {"tax code"} with {"ID"} '{record.SalesTaxCodeReference}' was found."
                    });
                }
            }

            if (record.FreightAmount.HasValue)
            {
                sageRecord.FreightAmount = (decimal)record.FreightAmount;
            }

            // The freight amount and the freight account are set independently, so either can be
            // imported without the other.
            if (record.FreightAccountReference != null)
            {
                var lookupResult = m_AccountLookup.FromField("ID", record.FreightAccountReference);

                if (lookupResult.HasValue)
                {
                    sageRecord.FreightAccountReference = lookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "FreightAccountReference",
                        Message = $"No {"freight account"} with {"ID"} '{record.FreightAccountReference}' was found."
                    });
                }
            }

            if (record.CustomerNote != null)
            {
                sageRecord.CustomerNote = record.CustomerNote;
            }

            if (record.PrintCustomerNoteAfterLineItems.HasValue)
            {
                sageRecord.PrintCustomerNoteAfterLineItems = (bool)record.PrintCustomerNoteAfterLineItems;
            }

            if (record.StatementNote != null)
            {
                sageRecord.StatementNote = record.StatementNote;
            }

            if (record.InternalNote != null)
            {
                sageRecord.InternalNote = record.InternalNote;
            }

            return sageRecord;
        }

        /// <summary>
        /// Every quote line needs an inventory item: when the item is missing and is not
        /// auto-created, the error is logged and the method returns before AddLine, so no line is
        /// added for it.
        /// </summary>
        private void ProcessLine(Sage.Peachtree.API.Quote quote, QuoteLine quoteLine)
        {
            var lookupResult = m_InventoryItemLookup.FromField("ID", quoteLine.InventoryItemReference);

            if (!lookupResult.HasValue && AutoCreateInventoryItems)
            {
                AutoCreateInventoryItem(quoteLine, true);
                // After auto-creation the item is looked up again by the same ID, so the line uses
                // the new item's reference.
                lookupResult = m_InventoryItemLookup.FromField("ID", quoteLine.InventoryItemReference);
            }

            if (!lookupResult.HasValue)
            {
                LogImportError(quoteLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "InventoryItemReference",
                    Message = $"No {"inventory item"} with {"ID"} '{quoteLine.InventoryItemReference}' was found."
                });

                return;
            }

            var quoteLineRecord = quote.AddLine();

            if (quoteLine.Quantity.HasValue)
            {
                quoteLineRecord.Quantity = (decimal)quoteLine.Quantity;
            }

            quoteLineRecord.InventoryItemReference = lookupResult.EntityReference;

            SetGlAccount(quoteLine, lookupResult, m_AccountLookup);

            if (quoteLine.Description != null)
            {
                quoteLineRecord.Description = quoteLine.Description;
            }
            else
            {
                // Without an imported Description, the item's own description is loaded from Sage
                // by the item Guid.
                var ir = Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(lookupResult.EntityReference.Guid);
                quoteLineRecord.Description = ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.InventoryItemFactory.Load(ir).Description;
            }

            if (quoteLine.AccountReference != null)
            {
                // A line AccountReference is resolved by ID; a miss logs an error on the line and
                // leaves the line's account unset here.
                var accountLookupResult = m_AccountLookup.FromField("ID", quoteLine.AccountReference);

                if (accountLookupResult.HasValue)
                {
                    quoteLineRecord.AccountReference = accountLookupResult.Reference;
                }
                else
                {
                    LogImportError(quoteLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "AccountReference",
                        Message = $"No {"account"} with {"ID"} '{quoteLine.AccountReference}' was found."
                    });
                }
            }

            if (quoteLine.UnitPrice.HasValue)
            {
                quoteLineRecord.UnitPrice = (decimal)quoteLine.UnitPrice;
            }

            if (quoteLine.SalesTaxType.HasValue)
            {
                // SalesTaxType is passed to Sage as its integer value.
                quoteLineRecord.SalesTaxType = (int)quoteLine.SalesTaxType;
            }

            // Amount is the unrounded product of the values on the Sage line at this point, so it
            // must stay after the Quantity and UnitPrice assignments; for example 3 × 1.125 gives
            // 3.375.
            quoteLineRecord.Amount = quoteLineRecord.UnitPrice * quoteLineRecord.Quantity;

            if (string.IsNullOrEmpty(quoteLine.JobReference) == false)
            {
                var jobLookupResult = m_JobLookup.FromField("ID", quoteLine.JobReference);

                if (jobLookupResult.HasValue)
                {
                    quoteLineRecord.JobReference = jobLookupResult.Reference;
                }
                else
                {
                    LogImportError(quoteLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "JobReference",
                        Message = $"No {"job"} with {"ID"} '{quoteLine.JobReference}' was found."
                    });
                }
            }
        }

        /// <summary>
        /// When the quote has no reference number, TakeNextQuoteNumber supplies one and the same
        /// value is written back to quaberiaRecord so both records agree.
        /// </summary>
        public override void BeforeValidate(Quote quaberiaRecord, Sage.Peachtree.API.Quote sageRecord)
        {
            if (string.IsNullOrEmpty(sageRecord.ReferenceNumber))
            {
                sageRecord.ReferenceNumber = quaberiaRecord.ReferenceNumber = ((Sage.Peachtree.API.Company)this.Connection.Company).Services.ReferenceNumber.TakeNextQuoteNumber();
            }
        }
    }
}
