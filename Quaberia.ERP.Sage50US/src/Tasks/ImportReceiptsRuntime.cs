/*
 * Turns one imported receipt record into a new Sage 50 receipt, filling its header, the invoice
 * lines it pays and any direct sales lines. Connect builds the lookups after the base connection
 * succeeds, and ProcessRecord and its two line helpers use those lookups unguarded, so Connect
 * must succeed before any record is processed. ProcessRecord resolves the customer first and
 * writes the customer's defaults back into the record, so the later header steps pick them up as
 * if they had been supplied. A failed lookup is passed to LogImportError against the record or the
 * line, and processing continues, so the returned receipt can be partly filled.
 */
using Sage.Peachtree.API;
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;
using Receipt = Quaberia.ERP.Sage50US.Objects.Receipt;
using ReceiptInvoiceLine = Quaberia.ERP.Sage50US.Objects.ReceiptInvoiceLine;
using ReceiptSalesLine = Quaberia.ERP.Sage50US.Objects.ReceiptSalesLine;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// The base class is typed with the import-side Receipt alias and the Sage API receipt that
    /// ProcessRecord returns.
    /// </summary>
    public class ImportReceiptsRuntime : BaseImportDocumentRuntime<Receipt, Sage.Peachtree.API.Receipt>
    {
        #region Variables

        /// <summary>
        /// These lookups stay null until Connect succeeds, and the processing methods below use
        /// them without null checks.
        /// </summary>
        internal ReceiptLookup m_ReceiptLookup = null;
        internal CustomerLookup m_CustomerLookup = null;
        internal SalesTaxCodeLookup m_SalesTaxCodeLookup = null;
        internal SalesInvoiceLookup m_SalesInvoiceLookup = null;
        internal PaymentMethodLookup m_PaymentMethodLookup = null;

        #endregion

        #region Methods

        #region Destructor

        /// <summary>
        /// Drops the lookup references when the runtime is finalized.
        /// </summary>
        ~ImportReceiptsRuntime()
        {

            m_ReceiptLookup = null;
            m_CustomerLookup = null;
            m_SalesTaxCodeLookup = null;
            m_SalesInvoiceLookup = null;
            m_PaymentMethodLookup = null;

        }

        #endregion

        public override bool Connect()
        {
            // The lookups are created only when the base connection succeeded, because each one
            // comes from Connection.Company.
            bool bReturn = base.Connect();

            if (bReturn == true)
            {
                m_ReceiptLookup = Connection.Company.ReceiptLookup();
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_SalesTaxCodeLookup = Connection.Company.SalesTaxCodeLookup();
                m_SalesInvoiceLookup = Connection.Company.SalesInvoiceLookup();
                m_PaymentMethodLookup = Connection.Company.PaymentMethodLookup();
            } // IF //

            return bReturn;
        } // Connect //

        public override Sage.Peachtree.API.Receipt ProcessRecord(Receipt record)
        {
            // A fresh receipt from the company's receipt factory; each step below sets a field
            // only when the record supplies a value or a default is found.
            Sage.Peachtree.API.Receipt receipt = Connection.Company.Factories.ReceiptFactory.Create();

            // Customer:
            CustomerLookupResult customerLookupResult = m_CustomerLookup.FromField("ID", record.CustomerReference);

            // Stays null when the customer is not found; ProcessSalesLine uses it as the fallback
            // account for lines that name none.
            Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.Account> customerSalesAccount = null;

            if (customerLookupResult.HasValue == true)
            {
                Sage.Peachtree.API.Customer customer = customerLookupResult.Value;

                receipt.CustomerReference = customerLookupResult.Reference;

                customerSalesAccount = customer.UsualSalesAccountReference;

                // The customer's defaults are stored in the record itself, so the Address,
                // SalesRepresentative and SalesTaxCodeReference steps further down treat them like
                // imported values.
                if (record.MainAddress == null)
                {
                    record.MainAddress = customer.BillToContact.GetNameAndAddress();
                }

                if (record.SalesRepresentativeReference == null)
                {
                    // The customer's sales rep reference is turned into its ID here and resolved
                    // back to a reference by ID in the SalesRepresentative step, so supplied and
                    // defaulted reps share one path and one error message.
                    record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id;
                }

                // Only a non-empty tax code on the bill-to address is copied; an empty one leaves
                // the record's code null, and the tax step at the end is skipped.
                if (record.SalesTaxCodeReference == null && !string.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode))
                {
                    record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
                }

            }
            else
            {
                // A missing customer is logged but does not stop the import; the receipt is still
                // built, with no customer and none of the customer defaults.
                LogImportError(record, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "CustomerReference", Message = string.Format("No {0} with {1} '{2}' was found.", "customer", "ID", record.CustomerReference) });
            } // IF //

            // Number:
            if (!string.IsNullOrEmpty(record.ReceiptNumber))
            {
                receipt.ReceiptNumber = record.ReceiptNumber;
            }

            // Address:
            if (record.MainAddress != null)
            {
                SetNameAndAddress(receipt.MainAddress, record.MainAddress);
            }

            // Date:
            if (!record.Date.HasValue)
            {
                // A record without a date gets the current local date and time, and that value is
                // stored back into the record too.
                record.Date = System.DateTime.Now;
            }

            receipt.Date = record.Date.Value;

            // ReferenceNumber:
            if (!string.IsNullOrEmpty(record.ReferenceNumber))
            {
                // Checks the reference number against existing receipts; a match is logged as a
                // duplicate, and the new receipt is left without a reference number.
                ReceiptLookupResult receiptLookupResult = m_ReceiptLookup.FromField("ReferenceNumber", record.ReferenceNumber);
                if (receiptLookupResult.HasValue == true)
                {
                    LogImportError(record, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "ReferenceNumber", Message = "Duplicate number" });
                }
                else
                {
                    receipt.ReferenceNumber = record.ReferenceNumber;
                } // IF //
            } // IF //

            // SalesRepresentative:
            if (record.SalesRepresentativeReference != null)
            {
                EmployeeLookupResult employeeLookupResult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
                if (employeeLookupResult.HasValue == true)
                {
                    receipt.SalesRepresentativeReference = employeeLookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "SalesRepresentativeReference", Message = string.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference) });
                }
            } // IF //

            // Account:
            if (record.AccountReference == null)
            {
                // With no account in the record, the receivables account reference is used, and it
                // is then resolved by ID like a supplied one.
                record.AccountReference = m_receivablesAccountReference;
            }

            AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", record.AccountReference);

            if (accountLookupResult.HasValue == true)
            {
                receipt.AccountReference = accountLookupResult.Reference;
            }
            else
            {
                LogImportError(record, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference) });
            } // IF //

            // PaymentMethod:
            if (record.PaymentMethod != null && record.PaymentMethod != receipt.PaymentMethod)
            {
                // A null result means no payment method has that name; the error is logged and the
                // receipt keeps its current method.
                string paymentMethod = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (paymentMethod != null)
                {
                    receipt.PaymentMethod = paymentMethod;
                }
                else
                {
                    LogImportError(record, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "PaymentMethod", Message = string.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod) });
                } // IF //
            } // IF //

            // DepositTicketID:
            if (record.DepositTicketID != null)
            {
                receipt.DepositTicketID = record.DepositTicketID;
            }

            // Invoice Lines:
            foreach (ReceiptInvoiceLine invoiceLine in record.ReceiptInvoiceLines)
            {
                ProcessInvoiceLine(receipt, invoiceLine);
            } // FOREACH //

            // Sales Lines:
            foreach (ReceiptSalesLine salesLine in record.ReceiptSalesLines)
            {
                // The customer's usual sales account is passed down as the default for sales lines
                // without an AccountReference.
                ProcessSalesLine(receipt, salesLine, customerSalesAccount);
            } // FOREACH //

            // SalesTaxCodeReference:
            if (!string.IsNullOrEmpty(record.SalesTaxCodeReference))
            {
                // Resolved after all lines are added; the code here is either the record's own or
                // the one copied from the customer's bill-to address.
                SalesTaxCodeLookupResult salesTaxCodeLookupResult = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);

                if (salesTaxCodeLookupResult.HasValue == true)
                {
                    receipt.SalesTaxCodeReference = salesTaxCodeLookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "SalesTaxCodeReference", Message = string.Format("No {0} with {1} '{2}' was found.", "tax code", "ID", record.SalesTaxCodeReference) });
                } // IF //
            } // IF //

            // Return the newly created object:
            return receipt;
        } // ProcessRecord //

        /// <summary>
        /// Adds a line that applies the receipt to an existing sales invoice found by
        /// ReferenceNumber. When no invoice matches, no line is added at all and only the error is
        /// logged, so the optional fields are set only on a line that exists.
        /// </summary>
        private void ProcessInvoiceLine(Sage.Peachtree.API.Receipt receipt, ReceiptInvoiceLine invoiceLine)
        {
            // Invoice:
            SalesInvoiceLookupResult salesInvoiceLookupResult = m_SalesInvoiceLookup.FromField("ReferenceNumber", invoiceLine.InvoiceReference);

            if (salesInvoiceLookupResult.HasValue == true)
            {
                Sage.Peachtree.API.ReceiptInvoiceLine receiptInvoiceLine = receipt.AddInvoiceLine(salesInvoiceLookupResult.Value);

                // Description:
                if (invoiceLine.Description != null)
                {
                    receiptInvoiceLine.Description = invoiceLine.Description;
                }

                // Account:
                if (invoiceLine.AccountReference != null)
                {
                    // An account given on the line is resolved by ID; without one, the Sage line
                    // keeps the account it was created with.
                    AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", invoiceLine.AccountReference);

                    if (accountLookupResult.HasValue == true)
                    {
                        receiptInvoiceLine.AccountReference = accountLookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(invoiceLine, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", invoiceLine.AccountReference) });
                    } // IF //
                } // IF //


                // AmountPaid:
                if (invoiceLine.AmountPaid.HasValue)
                {
                    // AmountPaid is set only when supplied; otherwise the Sage line keeps the
                    // amount it was created with.
                    receiptInvoiceLine.AmountPaid = invoiceLine.AmountPaid.Value;
                }

                // DiscountAmount:
                if (invoiceLine.DiscountAmount.HasValue)
                {
                    receiptInvoiceLine.DiscountAmount = invoiceLine.DiscountAmount.Value;
                }
                else
                {
                    // With no discount given, only the import line's DiscountAmount is set to 0;
                    // the Sage line keeps its own value.
                    invoiceLine.DiscountAmount = 0;
                }

                // Job
                if (string.IsNullOrEmpty(invoiceLine.JobReference) == false)
                {
                    // A job is optional; an unknown job ID is logged and the line is left without
                    // a job.
                    JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", invoiceLine.JobReference);
                    if (jobLookupResult.HasValue == true)
                    {
                        receiptInvoiceLine.JobReference = jobLookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(invoiceLine, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", invoiceLine.JobReference) });
                    } // IF //
                } // IF //
            }
            else
            {
                LogImportError(invoiceLine, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "InvoiceReference", Message = string.Format("No {0} with {1} '{2}' was found.", "invoice", "ReferenceNumber", invoiceLine.InvoiceReference) });
            } // IF //

        } // ProcessInvoiceLine //

        /// <summary>
        /// Always adds a sales line to the receipt before any lookup, so a line whose item or
        /// account is not found is still kept, with only the fields that resolved.
        /// </summary>
        private void ProcessSalesLine(Sage.Peachtree.API.Receipt receipt, ReceiptSalesLine salesLine, EntityReference<Sage.Peachtree.API.Account> customerSalesAccount)
        {
            // Sales Lines:
            Sage.Peachtree.API.ReceiptSalesLine receiptSalesLine = receipt.AddSalesLine();

            // InventoryItem:
            if (!string.IsNullOrEmpty(salesLine.InventoryItemReference))
            {
                InventoryItemLookupResult inventoryItemResult = m_InventoryItemLookup.FromField("ID", salesLine.InventoryItemReference);

                // If Inventory Item has been found we need to set appropriate fields
                if (inventoryItemResult.HasValue == true)
                {
                    // Only the item's reference is set here; the price, quantity and account come
                    // from the import line in the steps below.
                    receiptSalesLine.InventoryItemReference = inventoryItemResult.EntityReference;

                    if (salesLine.Description == null)
                    {
                        // With no description supplied, the item is loaded by its GUID and its
                        // description is stored in the import line, so the Description step below
                        // copies it onto the Sage line.
                        salesLine.Description = Connection.Company.Factories.InventoryItemFactory.Load(EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemResult.EntityReference.Guid)).Description;
                    }
                }
                else
                {
                    LogImportError(salesLine, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "InventoryItemReference", Message = string.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", salesLine.InventoryItemReference) });
                } // IF //
            } // IF //

            // Quantity:
            if (salesLine.Quantity.HasValue)
            {
                receiptSalesLine.Quantity = salesLine.Quantity.Value;
            }

            // Description:
            if (salesLine.Description != null)
            {
                receiptSalesLine.Description = salesLine.Description;
            }

            // Account:
            if (salesLine.AccountReference == null)
            {
                // Without an account on the line, the customer's usual sales account is turned
                // into its ID, then resolved by ID below like a supplied account, so both cases
                // share one lookup and one error message.
                salesLine.AccountReference = m_AccountLookup.FromReference(customerSalesAccount).Id;
            }

            AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", salesLine.AccountReference);

            if (accountLookupResult.HasValue == true)
            {
                receiptSalesLine.AccountReference = accountLookupResult.Reference;
            }
            else
            {
                LogImportError(salesLine, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", salesLine.AccountReference) });
            } // IF //

            // UnitPrice:
            if (salesLine.UnitPrice.HasValue)
            {
                receiptSalesLine.UnitPrice = salesLine.UnitPrice.Value;
            }

            // SalesTaxType:
            if (salesLine.SalesTaxType.HasValue)
            {
                receiptSalesLine.SalesTaxType = salesLine.SalesTaxType.Value;
            }

            // Amount is computed from the Sage line's own values, so a UnitPrice or Quantity
            // missing from the import keeps the line's existing value; for example, UnitPrice
            // 12.50 and Quantity 4 give an Amount of 50.00.
            receiptSalesLine.Amount = receiptSalesLine.UnitPrice * receiptSalesLine.Quantity;

            // Job
            if (string.IsNullOrEmpty(salesLine.JobReference) == false)
            {
                // A job is optional; an unknown job ID is logged and the line keeps no job.
                JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", salesLine.JobReference);
                if (jobLookupResult.HasValue == true)
                {
                    receiptSalesLine.JobReference = jobLookupResult.Reference;
                }
                else
                {
                    LogImportError(salesLine, new ImportMessage() { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", salesLine.JobReference) });
                }
            } // IF //
        } // ProcessSalesLine //

        #endregion
    } // ImportReceipts //
} // Quaberia.ERP.Sage50US.Tasks //
