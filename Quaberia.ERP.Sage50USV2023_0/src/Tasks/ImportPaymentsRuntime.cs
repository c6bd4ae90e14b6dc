/*
 * Builds one Sage 50 payment entity from each imported Payment record. Connect opens the company
 * through the base runtime and caches the payment, vendor, purchase invoice and payment method
 * lookups. ProcessRecord then resolves the vendor, address, date, reference number, account, memo
 * and payment method, and adds one expense line per expense record and one invoice line per
 * invoice record. A failed lookup is reported through LogImportError and that field is left unset,
 * so a record with errors still yields an entity. Defaults chosen along the way, such as the date,
 * address and line accounts, are also written back into the import record.
 */
using Sage.Peachtree.API;
using System;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Payment = Quaberia.ERP.Sage50USV2023_0.Objects.Payment;
using PaymentExpenseLine = Quaberia.ERP.Sage50USV2023_0.Objects.PaymentExpenseLine;
using PaymentInvoiceLine = Quaberia.ERP.Sage50USV2023_0.Objects.PaymentInvoiceLine;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// The import-side Payment is the record type and the Sage API Payment is the entity type,
    /// which is why the aliases above are needed to tell the two apart.
    /// </summary>
    public class ImportPaymentsRuntime : BaseImportDocumentRuntime<Payment, Sage.Peachtree.API.Payment>
    {
        /// <summary>
        /// These lookups are created only in Connect and stay null until it succeeds, so
        /// ProcessRecord must run only after a successful Connect.
        /// </summary>
        internal PaymentLookup m_PaymentLookup;
        internal VendorLookup m_VendorLookup;
        internal PurchaseInvoiceLookup m_PurchaseInvoiceLookup;
        internal PaymentMethodLookup m_PaymentMethodLookup;

        /// <summary>
        /// The finalizer only drops the four lookup references and releases nothing else.
        /// </summary>
        ~ImportPaymentsRuntime()
        {
            m_PaymentLookup = null;
            m_VendorLookup = null;
            m_PurchaseInvoiceLookup = null;
            m_PaymentMethodLookup = null;
        }

        public override bool Connect()
        {
            // The base connection must succeed first because every lookup is created from
            // Connection.Company. If it fails, the fields keep their previous values and false is
            // returned.
            bool result = base.Connect();

            if (result)
            {
                m_PaymentLookup = Connection.Company.PaymentLookup();
                m_VendorLookup = Connection.Company.VendorLookup();
                m_PurchaseInvoiceLookup = Connection.Company.PurchaseInvoiceLookup();
                m_PaymentMethodLookup = Connection.Company.PaymentMethodLookup();
            }

            return result;
        }

        public override Sage.Peachtree.API.Payment ProcessRecord(Payment record
          )
        {
            // A fresh payment is created for every record and returned to the caller, not saved
            // here.
            var entity = Connection.Company.Factories.PaymentFactory.Create();

            // VENDOR
            var vendor = m_VendorLookup.FromField("ID", record.VendorReference);
            // This stays null when the vendor is not found. Otherwise it is the default account
            // handed to each expense line.
            EntityReference<Account> expenseAccount = null;
            if (vendor.HasValue)
            {
                var vendorObj = vendor.Value;
                entity.VendorReference = vendor.Reference;

                // The vendor's mail-to name and address is used only when the record supplies
                // none, and it is stored on the record so the address step below copies it.
                if (record.MainAddress == null)
                {
                    record.MainAddress = vendorObj.MailToContact.GetNameAndAddress();
                }

                expenseAccount = vendorObj.ExpenseAccountReference;
            }
            else
            {
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "VendorReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "vendor", "ID", record.VendorReference)
                });
            }

            // NAME AND ADDRESS
            if (record.MainAddress != null)
            {
                SetNameAndAddress(entity.MainAddress, record.MainAddress);
            }

            // DATE
            if (!record.Date.HasValue) { record.Date = DateTime.Now; }
            // A missing date is replaced with the current local time before copying, so the record
            // also keeps the date that was chosen.
            entity.Date = record.Date.Value;

            // REFERENCE NUMBER
            if (!string.IsNullOrEmpty(record.ReferenceNumber))
            {
                // A number already used by an existing payment is logged and not copied, which
                // leaves the entity's number unset. An empty number skips the check entirely.
                if (m_PaymentLookup.FromField("ReferenceNumber", record.ReferenceNumber).HasValue)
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
                    entity.ReferenceNumber = record.ReferenceNumber;
                }
            }

            // Without an account, the record falls back to the inherited cash account reference,
            // which is then resolved by ID like an explicit account.
            if (record.AccountReference == null) { record.AccountReference = m_CashAccountReference; }
            var account = m_AccountLookup.FromField("ID", record.AccountReference);
            if (account.HasValue)
            {
                entity.AccountReference = account.Reference;
            }
            else
            {
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "AccountReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference)
                });
            }

            // MEMO
            if (!string.IsNullOrEmpty(record.Memo))
            {
                entity.Memo = record.Memo;
            }

            // PAYMENT METHOD
            if (record.PaymentMethod != null && record.PaymentMethod != entity.PaymentMethod)
            {
                // The lookup runs only when the supplied method differs from the entity's current
                // method. A null result means no match and is logged.
                var method = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (method != null)
                {
                    entity.PaymentMethod = method;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "PaymentMethod",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod)
                    });
                }
            }

            // EXPENSE LINES
            foreach (PaymentExpenseLine expenseLine in record.PaymentExpenseLines)
            {
                // Each expense line gets the vendor's expense account as its default account.
                ProcessExpenseLine(entity, expenseLine, expenseAccount);
            }

            // INVOICE LINES
            foreach (PaymentInvoiceLine invoiceLine in record.PaymentInvoiceLines)
            {
                // Invoice lines are added after all expense lines, in record order.
                ProcessInvoiceLine(entity, invoiceLine);
            }

            return entity;
        }

        private void ProcessExpenseLine(Sage.Peachtree.API.Payment payment, PaymentExpenseLine expenseLine, EntityReference<Account> vendorExpenseAccount)
        {
            // The line is attached before any validation, so it stays on the payment even when
            // later lookups on it fail.
            var line = payment.AddExpenseLine();

            // INVENTORY ITEM
            if (!string.IsNullOrEmpty(expenseLine.InventoryItemReference))
            {
                var item = m_InventoryItemLookup.FromField("ID", expenseLine.InventoryItemReference);
                if (item.HasValue)
                {
                    line.InventoryItemReference = item.EntityReference;

                    if (expenseLine.Description == null)
                    {
                        // When no description is given, the item is loaded in full by its GUID and
                        // its description is copied onto the import line, which the description
                        // step below then applies.
                        var itemReference = EntityReference.Create<Sage.Peachtree.API.InventoryItem>(item.EntityReference.Guid);
                        var itemEntity = Connection.Company.Factories.InventoryItemFactory.Load(itemReference);
                        expenseLine.Description = itemEntity.Description;
                    }
                }
                else
                {
                    LogImportError(expenseLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "InventoryItemReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", expenseLine.InventoryItemReference)
                    });
                }
            }

            // Quantity and unit price are copied only when supplied; otherwise the line keeps the
            // value it was created with.
            if (expenseLine.Quantity.HasValue)
            {
                line.Quantity = expenseLine.Quantity.Value;
            }
            if (expenseLine.Description != null)
            {
                line.Description = expenseLine.Description;
            }

            // EXPENSE ACCOUNT
            if (expenseLine.AccountReference == null)
            {
                // A missing account is filled with the ID of the vendor expense account and then
                // resolved through the same ID lookup as an explicit account.
                expenseLine.AccountReference = m_AccountLookup.FromReference(vendorExpenseAccount).Id;
            }
            var account = m_AccountLookup.FromField("ID", expenseLine.AccountReference);
            if (account.HasValue)
            {
                line.AccountReference = account.Reference;
            }
            else
            {
                LogImportError(expenseLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "AccountReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", expenseLine.AccountReference)
                });
            }

            // UNIT PRICE
            if (expenseLine.UnitPrice.HasValue)
            {
                line.UnitPrice = expenseLine.UnitPrice.Value;
            }
            // The amount is recomputed from the line's own price and quantity after both are set.
            // For example, a quantity of 3 at 2.50 gives 7.50, even when only one of the two came
            // from the record.
            line.Amount = line.UnitPrice * line.Quantity;

            // JOB REFERENCE
            if (string.IsNullOrEmpty(expenseLine.JobReference) == false)
            {
                // The job is looked up only when an ID is given, and an unknown ID leaves the line
                // without a job.
                var job = m_JobLookup.FromField("ID", expenseLine.JobReference);
                if (job.HasValue)
                {
                    line.JobReference = job.Reference;
                }
                else
                {
                    LogImportError(expenseLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "JobReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", expenseLine.JobReference)
                    });
                }
            }
        }

        private void ProcessInvoiceLine(Sage.Peachtree.API.Payment payment, PaymentInvoiceLine invoiceLine)
        {
            // Invoices are matched by reference number. When none matches, no line is added and
            // only the error is logged.
            var invoice = m_PurchaseInvoiceLookup.FromField("ReferenceNumber", invoiceLine.InvoiceReference);
            if (invoice.HasValue)
            {
                var invoiceObj = invoice.Value;
                // The line is created from the loaded invoice, which ties it to that invoice
                // before its fields are set.
                var line = payment.AddInvoiceLine(invoiceObj);

                if (invoiceLine.Description != null)
                {
                    line.Description = invoiceLine.Description;
                }

                // ACCOUNT
                if (invoiceLine.AccountReference == null)
                {
                    // Without an explicit account, the invoice's own account ID is used as the
                    // default.
                    invoiceLine.AccountReference = m_AccountLookup.FromReference(invoiceObj.AccountReference).Id;
                }
                var account = m_AccountLookup.FromField("ID", invoiceLine.AccountReference);
                if (account.HasValue)
                {
                    line.AccountReference = account.Reference;
                }
                else
                {
                    LogImportError(invoiceLine, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "AccountReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", invoiceLine.AccountReference)
                    });
                }

                // The amount paid is copied only when supplied, so an absent value leaves the
                // line's amount paid as it was created.
                if (invoiceLine.AmountPaid.HasValue)
                {
                    line.AmountPaid = invoiceLine.AmountPaid.Value;
                }

                if (invoiceLine.DiscountAmount.HasValue)
                {
                    line.DiscountAmount = invoiceLine.DiscountAmount.Value;
                }
                else
                {
                    // A missing discount is set to zero on the import line only; the payment line
                    // keeps the discount it was created with.
                    invoiceLine.DiscountAmount = new Decimal();
                }

                // JOB REFERENCE
                if (string.IsNullOrEmpty(invoiceLine.JobReference) == false)
                {
                    var job = m_JobLookup.FromField("ID", invoiceLine.JobReference);
                    if (job.HasValue)
                    {
                        line.JobReference = job.Reference;
                    }
                    else
                    {
                        LogImportError(invoiceLine, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "JobReference",
                            Message = string.Format("No {0} with {1} '{2}' was found.", "job", "ID", invoiceLine.JobReference)
                        });
                    }
                }
            }
            else
            {
                LogImportError(invoiceLine, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "InvoiceReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "invoice", "ReferenceNumber", invoiceLine.InvoiceReference)
                });
            }
        }
    }
}
