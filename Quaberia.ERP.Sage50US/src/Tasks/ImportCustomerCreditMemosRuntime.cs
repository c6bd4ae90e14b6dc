/*
 * Builds a Sage 50 US customer credit memo from each imported credit memo record. Customer,
 * employee, account, tax code, invoice, item and job IDs are resolved to Sage references through
 * lookups, and each value that cannot be resolved is logged as an import error rather than
 * stopping the record. Connect must succeed before ProcessRecord runs, because it creates the four
 * lookups held in the fields. ProcessRecord fills the header, then adds invoice-linked lines and
 * then free sales lines through the two private helpers. Several defaults and computed amounts are
 * written back onto the input record as well as onto the Sage memo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Tasks;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// The base class is closed over the imported record type and the Sage API credit memo type, so
    /// ProcessRecord and BeforeValidate work on that pair.
    /// </summary>
    public class ImportCustomerCreditMemosRuntime : BaseImportDocumentRuntime<Objects.CustomerCreditMemo, Sage.Peachtree.API.CustomerCreditMemo>
    {
        /// <summary>
        /// These four lookups stay null until Connect succeeds; ProcessRecord and its helpers use
        /// them without null checks.
        /// </summary>
        internal CustomerCreditMemoLookup m_CustomerCreditMemoLookup = null;
        internal CustomerLookup m_CustomerLookup = null;
        internal SalesTaxCodeLookup m_SalesTaxCodeLookup = null;
        internal SalesInvoiceLookup m_SalesInvoiceLookup = null;

        /// <summary>
        /// The finalizer only drops the lookup references; it releases nothing else.
        /// </summary>
        ~ImportCustomerCreditMemosRuntime()
        {
            m_CustomerCreditMemoLookup = null;
            m_CustomerLookup = null;
            m_SalesTaxCodeLookup = null;
            m_SalesInvoiceLookup = null;
        }

        /// <summary>
        /// The base connection is tried first, and the lookups are created from its company only
        /// when it succeeds; the result of the base call is returned unchanged.
        /// </summary>
        public override bool Connect()
        {
            bool success = base.Connect();

            if (success)
            {
                m_CustomerCreditMemoLookup = Connection.Company.CustomerCreditMemoLookup();
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_SalesTaxCodeLookup = Connection.Company.SalesTaxCodeLookup();
                m_SalesInvoiceLookup = Connection.Company.SalesInvoiceLookup();
            }
            return success;
        }

        public override Sage.Peachtree.API.CustomerCreditMemo ProcessRecord(Objects.CustomerCreditMemo record)
        {
            // A new, unsaved memo is created from the company factory for each record and filled
            // in step by step below.
            Sage.Peachtree.API.CustomerCreditMemo customerCreditMemo = Connection.Company.Factories.CustomerCreditMemoFactory.Create() as Sage.Peachtree.API.CustomerCreditMemo;                              
            // The customer result is kept for later, because ProcessInvoiceLine uses its reference
            // to restrict the invoice search to this customer.
            CustomerLookupResult customerResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
           
            if (customerResult.HasValue)
            {
                customerCreditMemo.CustomerReference = customerResult.Reference;

                // When the record names no sales rep, the customer's rep is converted to an
                // employee ID and written back to the record, so the employee check below resolves
                // it like a supplied value.
                if (record.SalesRepresentativeReference == null)
                {
                    record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customerResult.Value.SalesRepresentativeReference).Id;
                }
            }
            else
                LogImportError(record, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "CustomerReference", Message = String.Format("No {0} with {1} '{2}' was found.", "customer", "ID", record.CustomerReference) });

            // A missing date is set to the current local time on the record itself, so the record
            // and the memo carry the same date.
            if (!record.Date.HasValue)
                record.Date = DateTime.Now;

            customerCreditMemo.Date = record.Date.Value;

            // An empty reference number is skipped here and left for BeforeValidate to fill from
            // the company sequence.
            if (!String.IsNullOrEmpty(record.ReferenceNumber))
            {
                CustomerCreditMemoLookupResult customerCreditMemoResult = m_CustomerCreditMemoLookup.FromField("ReferenceNumber", record.ReferenceNumber);

                // When a memo with this number already exists, an error is logged and the number
                // is not copied, so the Sage memo keeps an empty reference number.
                if (customerCreditMemoResult.HasValue)
                    LogImportError(record, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "ReferenceNumber", Message = "Duplicate number" });
                else
                    customerCreditMemo.ReferenceNumber = record.ReferenceNumber;
            }

            if (record.SalesRepresentativeReference != null)
            {
                EmployeeLookupResult salesRepresentativeResult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
                
                if (salesRepresentativeResult.HasValue)
                    customerCreditMemo.SalesRepresentativeReference = salesRepresentativeResult.Reference;
                else
                    LogImportError(record, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "SalesRepresentativeReference", Message = String.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference) });
            }

            // With no account given, the receivables account is used and stored on the record, so
            // the logged record shows the account actually applied.
            if (record.AccountReference == null)
                record.AccountReference = m_receivablesAccountReference;            

            AccountLookupResult accountResult = m_AccountLookup.FromField("ID", record.AccountReference);
            
            if (accountResult.HasValue)
                customerCreditMemo.AccountReference = accountResult.Reference;
            else
                LogImportError(record, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference) });

            // The optional header fields below are copied only when present; a null value or an
            // empty string leaves the memo's own value untouched.
            if (record.DiscountAmount.HasValue)
                customerCreditMemo.DiscountAmount = record.DiscountAmount.Value;

            if (record.DiscountDate.HasValue)
                customerCreditMemo.DiscountDate = record.DiscountDate.Value;

            if (!String.IsNullOrEmpty(record.TermsDescription))
                customerCreditMemo.TermsDescription = record.TermsDescription;

            if (!String.IsNullOrEmpty(record.InternalNote))
                customerCreditMemo.InternalNote = record.InternalNote;

            if (!String.IsNullOrEmpty(record.CustomerNote))
                customerCreditMemo.CustomerNote = record.CustomerNote;

            if (!String.IsNullOrEmpty(record.CustomerPurchaseOrderNumber))
                customerCreditMemo.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;

            if (record.DateDue.HasValue)
                customerCreditMemo.DateDue = record.DateDue.Value;

            if (record.FreightAmount.HasValue)
                customerCreditMemo.FreightAmount = record.FreightAmount.Value;

            if (record.PrintCustomerNoteAfterLineItems.HasValue)
                customerCreditMemo.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value;

            if (!String.IsNullOrEmpty(record.ReturnAuthorization))
                customerCreditMemo.ReturnAuthorization = record.ReturnAuthorization;

            if (!String.IsNullOrEmpty(record.StatementNote))
                customerCreditMemo.StatementNote = record.StatementNote;           

            // Invoice-linked lines are added before free sales lines, and the lines appear on the
            // memo in that order.
            foreach (CustomerCreditMemoInvoiceLine creditMemoInvoiceLine in record.CustomerCreditMemoInvoiceLines)
                ProcessInvoiceLine(customerCreditMemo, creditMemoInvoiceLine, customerResult);

            foreach (CustomerCreditMemoSalesLine salesLine in record.CustomerCreditMemoSalesLines)
                ProcessSalesLine(customerCreditMemo, salesLine);

            // The tax code is applied after all lines are added, and only when the record names
            // one.
            if (record.SalesTaxCodeReference != null)
            {
                SalesTaxCodeLookupResult salesTaxCodeResult = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
                
                if (salesTaxCodeResult.HasValue)
                    customerCreditMemo.SalesTaxCodeReference = salesTaxCodeResult.Reference;
                else
                    LogImportError(record, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "SalesTaxCodeReference", Message = String.Format("No {0} with {1} '{2}' was found.", "tax code", "ID", record.SalesTaxCodeReference) });
            }

            return customerCreditMemo;
        }

        /// <summary>
        /// Links one credit line to a line of an existing invoice. The invoice must match both the
        /// line's invoice reference number and the memo's customer. The first order line on that
        /// invoice whose item ID equals the line's item ID is used.
        /// </summary>
        private void ProcessInvoiceLine(Sage.Peachtree.API.CustomerCreditMemo creditMemo, Objects.CustomerCreditMemoInvoiceLine creditMemoInvoiceLine, CustomerLookupResult customerResult)
        {
            bool hasInventoryItemReference = creditMemoInvoiceLine.InventoryItemReference != null;

            // Both filters must hold (And), so an invoice with the right number but a different
            // customer is not found.
            SalesInvoiceLookupResult salesInvoiceResult = m_SalesInvoiceLookup.FromFields(new FieldFilterList()
            {
                Filters = new List<FieldFilter>()
                {
                    new FieldFilter()
                    { 
                        Property = "ReferenceNumber",
                        Operator = OperatorEnum.Equal,
                        Value = creditMemoInvoiceLine.InvoiceReference
                    },
                    new FieldFilter() 
                    { 
                        Property = "CustomerReference", 
                        Operator = OperatorEnum.Equal,
                        Value = customerResult.Reference
                    }
                },
                FilterType = FilterTypeEnum.And
            });

            if (salesInvoiceResult.HasValue)
            {
                Sage.Peachtree.API.SalesInvoiceSalesOrderLine invoiceLine = null;

                var salesOrderLines = salesInvoiceResult.Value.ApplyToSalesOrderLines;

                foreach (Sage.Peachtree.API.SalesInvoiceSalesOrderLine soLine in salesOrderLines)
                {
                    // Each order line's item reference is turned back into an item ID for
                    // comparison; the loop stops at the first match, so a later line with the same
                    // item is never used.
                    if (m_InventoryItemLookup.FromReference(soLine.InventoryItemReference).Id == creditMemoInvoiceLine.InventoryItemReference)
                    {
                        invoiceLine = soLine;
                        break;
                    }
                }

                if (invoiceLine != null)
                {
                    // The credit line is created from the matched invoice line, and the values
                    // below override what it starts with.
                    Sage.Peachtree.API.CustomerCreditMemoInvoiceLine creditMemoLine = creditMemo.AddSalesInvoiceLine(invoiceLine);

                    // With no description given, the invoice line's description is used and also
                    // written back to the imported line.
                    if (creditMemoInvoiceLine.Description != null)
                        creditMemoLine.Description = creditMemoInvoiceLine.Description;
                    else
                        creditMemoLine.Description = creditMemoInvoiceLine.Description = invoiceLine.Description;

                    // A missing quantity is logged, but the line stays on the memo with the
                    // quantity it was created with.
                    if (creditMemoInvoiceLine.Quantity.HasValue)
                        creditMemoLine.Quantity = creditMemoInvoiceLine.Quantity.Value;
                    else
                        LogImportError(creditMemoInvoiceLine, new ImportMessage() 
                        { 
                            Type = ImportMessageTypeEnum.Error, Field = "Quantity", 
                            Message = String.Format("The item '{0}' does not have a quantity.", creditMemoInvoiceLine.InventoryItemReference) 
                        });

                    // With no unit price given, the invoice line's price is used and written back.
                    // For example, an invoice price of 12.50 and quantity 3 give 37.50 at the next
                    // step.
                    if (creditMemoInvoiceLine.UnitPrice.HasValue)
                        creditMemoLine.UnitPrice = creditMemoInvoiceLine.UnitPrice.Value;
                    else
                        creditMemoInvoiceLine.UnitPrice = creditMemoLine.UnitPrice = invoiceLine.UnitPrice;

                    // The amount is always recomputed as unit price times quantity and stored on
                    // both the Sage line and the imported line, so a supplied amount is replaced.
                    creditMemoInvoiceLine.Amount = creditMemoLine.Amount = creditMemoLine.UnitPrice * creditMemoLine.Quantity;

                    // The line account and job are optional; each one is set only when it is
                    // present and found.
                    if (creditMemoInvoiceLine.AccountReference != null)
                    {
                        AccountLookupResult accountResult = m_AccountLookup.FromField("ID", creditMemoInvoiceLine.AccountReference);
                        
                        if (accountResult.HasValue)
                            creditMemoLine.AccountReference = accountResult.Reference;
                        else
                            LogImportError(creditMemoInvoiceLine, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", creditMemoInvoiceLine.AccountReference) });
                    }

                    if (string.IsNullOrEmpty(creditMemoInvoiceLine.JobReference) == false)
                    {
                        JobLookupResult jobResult = m_JobLookup.FromField("ID", creditMemoInvoiceLine.JobReference);
                        
                        if (jobResult.HasValue)
                            creditMemoLine.JobReference = jobResult.Reference;
                        else
                            LogImportError(creditMemoInvoiceLine, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "JobReference", Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", creditMemoInvoiceLine.JobReference) });
                    }
                }
                else
                {
                    // The invoice exists, but none of its order lines carries this item, so no
                    // credit line is added.
                    LogImportError(creditMemoInvoiceLine, new ImportMessage() 
                    { 
                        Type = ImportMessageTypeEnum.Error, Field = "InventoryItemReference",
                        Message = String.Format("No inventory item with {0} '{1}' was found on invoice {2}.", "ID", creditMemoInvoiceLine.InventoryItemReference, creditMemoInvoiceLine.InvoiceReference) 
                    });
                }
            }
            else
            {
                // No credit line is added when the invoice is not found for this customer; the
                // message shows the memo's customer reference.
                LogImportError(creditMemoInvoiceLine, new ImportMessage()
                { 
                    Type = ImportMessageTypeEnum.Error, Field = "InvoiceReference",
                    Message = String.Format("No invoice with {0} '{1}' was found for customer {2}.", "ReferenceNumber", creditMemoInvoiceLine.InvoiceReference, creditMemo.CustomerReference)
                });
            }
        }

        /// <summary>
        /// Adds a free sales line. The line is added to the memo before any checks, so it stays on
        /// the memo even when its item, quantity or price cannot be resolved.
        /// </summary>
        private void ProcessSalesLine(Sage.Peachtree.API.CustomerCreditMemo creditMemo, Objects.CustomerCreditMemoSalesLine salesLine)
        {
            Sage.Peachtree.API.CustomerCreditMemoSalesLine creditMemoLine = creditMemo.AddSalesLine();

            if (!String.IsNullOrEmpty(salesLine.InventoryItemReference))
            {
                InventoryItemLookupResult inventoryItemResult = m_InventoryItemLookup.FromField("ID", salesLine.InventoryItemReference);
                
                if (inventoryItemResult.HasValue)
                {
                    // The item's entity reference is kept, and its GUID is used below to load the
                    // full item.
                    creditMemoLine.InventoryItemReference = inventoryItemResult.EntityReference;

                    // The item is loaded only to fill a missing description, which is written back
                    // to the imported line and applied at the next step.
                    if (salesLine.Description == null)
                        salesLine.Description = Connection.Company.Factories.InventoryItemFactory.Load(Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemResult.EntityReference.Guid)).Description;
                }
                else
                    LogImportError(salesLine, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "InventoryItemReference", Message = String.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", salesLine.InventoryItemReference) });
            }

            if (salesLine.Description != null)
                creditMemoLine.Description = salesLine.Description;

            // The error messages for a missing quantity or unit price name the item by its ID, or
            // by the description when there is no item ID.
            if (salesLine.Quantity.HasValue)
                creditMemoLine.Quantity = salesLine.Quantity.Value;
            else
                LogImportError(salesLine, new ImportMessage() 
                { 
                    Type = ImportMessageTypeEnum.Error, Field = "Quantity",
                    Message = String.Format("The inventory item '{0}' does not have a quantity.", !String.IsNullOrEmpty(salesLine.InventoryItemReference) ? salesLine.InventoryItemReference : salesLine.Description)
                });

            if (salesLine.UnitPrice.HasValue)
                creditMemoLine.UnitPrice = salesLine.UnitPrice.Value;
            else
                LogImportError(salesLine, new ImportMessage() 
                {
                    Type = ImportMessageTypeEnum.Error, Field = "UnitPrice",
                    Message = String.Format("The inventory item '{0}' does not have  unit price.", !String.IsNullOrEmpty(salesLine.InventoryItemReference) ? salesLine.InventoryItemReference : salesLine.Description)
                });

            // The amount is unit price times quantity as held on the Sage line, so values not
            // supplied stay at that line's defaults.
            salesLine.Amount = creditMemoLine.Amount = creditMemoLine.UnitPrice * creditMemoLine.Quantity;

            if (salesLine.AccountReference != null)
            {
                AccountLookupResult accountResult = m_AccountLookup.FromField("ID", salesLine.AccountReference);
                
                if (accountResult.HasValue)
                    creditMemoLine.AccountReference 
                        = accountResult.Reference;
                else
                    LogImportError(salesLine, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", salesLine.AccountReference) });
            }

            // The sales tax type is copied only when it is set.
            if (salesLine.SalesTaxType.HasValue)
                creditMemoLine.SalesTaxType = salesLine.SalesTaxType.Value;

            if (string.IsNullOrEmpty(salesLine.JobReference) == false)
            {
                JobLookupResult jobResult = m_JobLookup.FromField("ID", salesLine.JobReference);
                
                if (jobResult.HasValue)
                    creditMemoLine.JobReference = jobResult.Reference;
                else
                    LogImportError(salesLine, new ImportMessage() { Type = Objects.ImportMessageTypeEnum.Error, Field = "JobReference", Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", salesLine.JobReference) });
            }
        }

        /// <summary>
        /// The reference number is filled only when the memo still has none; the number taken from
        /// the company's credit memo sequence is stored on both the Sage memo and the imported
        /// record.
        /// </summary>
        public override void BeforeValidate(Objects.CustomerCreditMemo quaberiaRecord, Sage.Peachtree.API.CustomerCreditMemo sageRecord)
        {
            if (string.IsNullOrEmpty(sageRecord.ReferenceNumber))
            {
                // The number is taken from the company's credit memo sequence each time this
                // branch runs.
                sageRecord.ReferenceNumber =
                    quaberiaRecord.ReferenceNumber = Connection.Company.Services.ReferenceNumber.TakeNextCustomerCreditMemoNumber();
            }
        }
    }
}
