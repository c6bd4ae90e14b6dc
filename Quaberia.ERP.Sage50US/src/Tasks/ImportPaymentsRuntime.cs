/*
 * Builds a new Sage 50 payment from each imported payment record. Connect opens the base
 * connection and then creates the payment, vendor, purchase-invoice and payment-method lookups, so
 * it must succeed before ProcessRecord runs, because those fields stay null until then.
 * ProcessRecord resolves the vendor, reference number, cash account and payment method, then adds
 * expense lines followed by invoice lines. Missing values are taken from the vendor or from
 * defaults and written back onto the import record. Each failed lookup is logged against the
 * record or line, processing continues, and the payment is returned anyway.
 */
using System;
using System.Linq;

using Sage.Peachtree.API;
using Sage.Peachtree.API.CommonServices;

using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

using Account = Sage.Peachtree.API.Account;
using InventoryItem = Sage.Peachtree.API.InventoryItem;
using Vendor = Sage.Peachtree.API.Vendor;
using PurchaseInvoice = Sage.Peachtree.API.PurchaseInvoice;
using Payment = Quaberia.ERP.Sage50US.Objects.Payment;
using PaymentExpenseLine = Quaberia.ERP.Sage50US.Objects.PaymentExpenseLine;
using PaymentInvoiceLine = Quaberia.ERP.Sage50US.Objects.PaymentInvoiceLine;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ImportPaymentsRuntime : BaseImportDocumentRuntime<Payment, Sage.Peachtree.API.Payment>
    {
        internal PaymentLookup m_PaymentLookup = null;
        internal VendorLookup m_VendorLookup = null;
        internal PurchaseInvoiceLookup m_PurchaseInvoiceLookup = null;
        internal PaymentMethodLookup m_PaymentMethodLookup = null;

        /// <summary>
        /// Drops the lookup references when the runtime is finalized.
        /// </summary>
        ~ImportPaymentsRuntime()
        {
            m_PaymentLookup = null;
            m_VendorLookup = null;
            m_PurchaseInvoiceLookup = null;
            m_PaymentMethodLookup = null;
        }

        /// <summary>
        /// Creates the lookups only when the base connection succeeds; on failure they stay null
        /// and false is returned.
        /// </summary>
        public override bool Connect()
        {
            bool success = base.Connect();

            if (success)
            {
                m_PaymentLookup = Connection.Company.PaymentLookup();
                m_VendorLookup = Connection.Company.VendorLookup();
                m_PurchaseInvoiceLookup = Connection.Company.PurchaseInvoiceLookup();
                m_PaymentMethodLookup = Connection.Company.PaymentMethodLookup();
            }

            return success;
        }

        /// <summary>
        /// Always creates a new payment through the company's payment factory, so an imported
        /// record never updates an existing payment.
        /// </summary>
        public override Sage.Peachtree.API.Payment ProcessRecord(Payment record)
        {
            Sage.Peachtree.API.Payment payment = Connection.Company.Factories.PaymentFactory.Create();

            // Matches the vendor on its ID. When no vendor matches, the payment has no vendor and
            // expenseAccount stays null, which then reaches each expense line as its fallback
            // account.
            VendorLookupResult vendorLookupResult = m_VendorLookup.FromField("ID", record.VendorReference);
            EntityReference<Account> expenseAccount = null;
            if (vendorLookupResult.HasValue)
            {
                Vendor vendor = vendorLookupResult.Value;
                payment.VendorReference = vendorLookupResult.Reference;
                if (record.MainAddress == null)
                {
                    // The vendor's mail-to name and address is stored on the import record so that
                    // the shared address step below applies it, just as it would a supplied
                    // address.
                    record.MainAddress = vendor.MailToContact.GetNameAndAddress();
                }
                expenseAccount = vendorLookupResult.Value.ExpenseAccountReference;
            }
            else
            {
                LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "VendorReference", Message = String.Format("No {0} with {1} '{2}' was found.", "vendor", "ID", record.VendorReference) });
            }

            if (record.MainAddress != null)
            {
                SetNameAndAddress(payment.MainAddress, record.MainAddress);
            }

            // A record without a date gets the current local time, and that value is also written
            // back to the record.
            if (!record.Date.HasValue)
            {
                record.Date = DateTime.Now;
            }

            payment.Date = record.Date.Value;

            // The supplied number is used only when no existing payment already has that reference
            // number; otherwise a "Duplicate number" error is logged and the payment keeps its own
            // default.
            if (!String.IsNullOrEmpty(record.ReferenceNumber))
            {
                var paymentLookupResult = m_PaymentLookup.FromField("ReferenceNumber", record.ReferenceNumber);
                if (paymentLookupResult.HasValue)
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "ReferenceNumber", Message = "Duplicate number" });
                }
                else
                {
                    payment.ReferenceNumber = record.ReferenceNumber;
                }
            }

            // With no account given, the inherited cash account reference is used and stored on
            // the record before being looked up by ID.
            if (record.AccountReference == null)
            {
                record.AccountReference = m_CashAccountReference;
            }

            AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", record.AccountReference);
            if (accountLookupResult.HasValue)
            {
                payment.AccountReference = accountLookupResult.Reference;
            }
            else
            {
                LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference) });
            }

            if (!String.IsNullOrEmpty(record.Memo))
            {
                payment.Memo = record.Memo;
            }

            // The payment-method lookup runs only when a method is supplied and it differs from
            // the method the new payment already has.
            if (record.PaymentMethod != null && record.PaymentMethod != payment.PaymentMethod)
            {
                var paymentMethod = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (paymentMethod != null)
                {
                    payment.PaymentMethod = paymentMethod;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "PaymentMethod", Message = String.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod) });
                }
            }

            // Expense lines are added before invoice lines, each group in the order the record
            // lists them; the vendor's expense account is passed down as the default account.
            foreach (PaymentExpenseLine expenseLine in record.PaymentExpenseLines)
            {
                ProcessExpenseLine(payment, expenseLine, expenseAccount);
            }

            foreach (PaymentInvoiceLine invoiceLine in record.PaymentInvoiceLines)
            {
                ProcessInvoiceLine(payment, invoiceLine);
            }

            return payment;
        }

        /// <summary>
        /// Adds one expense line and fills in the item, quantity, description, account, unit price,
        /// amount and job. A missing description is taken from the inventory item, and a missing
        /// account from the vendor expense account, converted to an ID through the account lookup.
        /// Both defaults are written back onto the import line.
        /// </summary>
        private void ProcessExpenseLine(Sage.Peachtree.API.Payment payment, PaymentExpenseLine expenseLine, EntityReference<Account> vendorExpenseAccount)
        {
            Sage.Peachtree.API.PaymentExpenseLine paymentExpenseLine = payment.AddExpenseLine();

            if (!String.IsNullOrEmpty(expenseLine.InventoryItemReference))
            {
                // An item reference that does not match is logged, but the line is still kept
                // without an item.
                InventoryItemLookupResult inventoryItemLookupResult = m_InventoryItemLookup.FromField("ID", expenseLine.InventoryItemReference);
                if (inventoryItemLookupResult.HasValue)
                {
                    paymentExpenseLine.InventoryItemReference = inventoryItemLookupResult.EntityReference;

                    if (expenseLine.Description == null)
                    {
                        // A typed InventoryItem reference is built from the lookup's Guid so the
                        // factory can load the full item and read its description.
                        EntityReference<InventoryItem> inventoryItemReference = EntityReference.Create<InventoryItem>(inventoryItemLookupResult.EntityReference.Guid);
                        expenseLine.Description = Connection.Company.Factories.InventoryItemFactory.Load(inventoryItemReference).Description;
                    }
                }
                else
                {
                    LogImportError(expenseLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "InventoryItemReference", Message = String.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", expenseLine.InventoryItemReference) });
                }
            }

            if (expenseLine.Quantity.HasValue)
            {
                paymentExpenseLine.Quantity = expenseLine.Quantity.Value;
            }

            if (expenseLine.Description != null)
            {
                paymentExpenseLine.Description = expenseLine.Description;
            }

            if (expenseLine.AccountReference == null)
            {
                expenseLine.AccountReference = m_AccountLookup.FromReference(vendorExpenseAccount).Id;
            }

            // The account is always looked up by ID here, whether it was supplied or defaulted
            // above.
            AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", expenseLine.AccountReference);
            if (accountLookupResult.HasValue)
            {
                paymentExpenseLine.AccountReference = accountLookupResult.Reference;
            }
            else
            {
                LogImportError(expenseLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", expenseLine.AccountReference) });
            }

            if (expenseLine.UnitPrice.HasValue)
            {
                paymentExpenseLine.UnitPrice = expenseLine.UnitPrice.Value;
            }

            // The amount is computed from the values now on the Sage line, so any quantity or
            // price left unset uses the line's own value. For example, 3 × 12.50 gives 37.50.
            paymentExpenseLine.Amount = paymentExpenseLine.UnitPrice * paymentExpenseLine.Quantity;

            if (string.IsNullOrEmpty(expenseLine.JobReference) == false)
            {
                JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", expenseLine.JobReference);
                if (jobLookupResult.HasValue)
                {
                    paymentExpenseLine.JobReference = jobLookupResult.Reference;
                }
                else
                {
                    LogImportError(expenseLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", expenseLine.JobReference) });
                }
            }
        }

        /// <summary>
        /// A line is added only when a purchase invoice matches the reference number.
        /// AddInvoiceLine takes that invoice, and a missing account defaults to the invoice's own
        /// account ID. When nothing matches, the error is logged and no line is added.
        /// </summary>
        private void ProcessInvoiceLine(Sage.Peachtree.API.Payment payment, PaymentInvoiceLine invoiceLine)
        {
            PurchaseInvoiceLookupResult purchaseInvoiceLookupResult = m_PurchaseInvoiceLookup.FromField("ReferenceNumber", invoiceLine.InvoiceReference);
            if (purchaseInvoiceLookupResult.HasValue)
            {
                PurchaseInvoice invoice = purchaseInvoiceLookupResult.Value;
                Sage.Peachtree.API.PaymentInvoiceLine paymentInvoiceLine = payment.AddInvoiceLine(invoice);
                if (invoiceLine.Description != null)
                {
                    paymentInvoiceLine.Description = invoiceLine.Description;
                }

                if (invoiceLine.AccountReference == null)
                {
                    invoiceLine.AccountReference = m_AccountLookup.FromReference(invoice.AccountReference).Id;
                }

                AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", invoiceLine.AccountReference);
                if (accountLookupResult.HasValue)
                {
                    paymentInvoiceLine.AccountReference = accountLookupResult.Reference;
                }
                else
                {
                    LogImportError(invoiceLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", invoiceLine.AccountReference) });
                }

                // The amount paid is set only when supplied; otherwise the value AddInvoiceLine
                // gave the line stays.
                if (invoiceLine.AmountPaid.HasValue)
                {
                    paymentInvoiceLine.AmountPaid = invoiceLine.AmountPaid.Value;
                }

                if (invoiceLine.DiscountAmount.HasValue)
                {
                    paymentInvoiceLine.DiscountAmount = invoiceLine.DiscountAmount.Value;
                }
                else
                {
                    // Without a discount, the Sage line keeps its own value, and the import line
                    // afterwards carries 0 rather than null.
                    invoiceLine.DiscountAmount = 0m;
                }

                if (string.IsNullOrEmpty(invoiceLine.JobReference) == false)
                {
                    JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", invoiceLine.JobReference);
                    if (jobLookupResult.HasValue)
                    {
                        paymentInvoiceLine.JobReference = jobLookupResult.Reference;
                    }
                    else
                    {
                        LogImportError(invoiceLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", invoiceLine.JobReference) });
                    }
                }
            }
            else
            {
                LogImportError(invoiceLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "InvoiceReference", Message = String.Format("No {0} with {1} '{2}' was found.", "invoice", "ReferenceNumber", invoiceLine.InvoiceReference) });
            }
        }
    }
}
