/*
 * Exports Sage 50 US customer credit memos. After connecting, the runtime builds customer, job,
 * sales invoice and sales invoice line lookups, then adds credit memo fields to the shared
 * document mapping, rounding money and quantity values to two decimals. Lines applied to invoices
 * and lines applied as sales go into two separate collections. An invoice line is traced back to
 * its invoice through the sales invoice line it credits.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportCustomerCreditMemosRuntime : BaseExportDocumentRuntime<CustomerCreditMemo, Objects.CustomerCreditMemo>
    {
        /// <summary>
        /// Clears the four lookups this class created; lookups held by the base class are left
        /// alone.
        /// </summary>
        ~ExportCustomerCreditMemosRuntime()
        {
            m_CustomerLookup = null;
            m_JobLookup = null;
            m_SalesInvoiceLookup = null;
            m_TransactionLineLookup = null;
        }

        public override bool Connect()
        {
            var connected = base.Connect();
            if (connected)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_JobLookup = Connection.Company.JobLookup();
                m_SalesInvoiceLookup = Connection.Company.SalesInvoiceLookup();
                // Resolves sales invoice lines, which GetCustomerCreditMemoInvoiceLine uses to
                // reach the parent invoice.
                m_TransactionLineLookup = Connection.Company.SalesInvoiceSalesLineLookup();
            }
            return connected;
        }

        private CustomerLookup m_CustomerLookup = null;
        private JobLookup m_JobLookup = null;
        private SalesInvoiceLookup m_SalesInvoiceLookup = null;
        private SalesInvoiceSalesLineLookup m_TransactionLineLookup = null;

        public override EntityList<CustomerCreditMemo> GetList()
        {
            return Connection.Company.Factories.CustomerCreditMemoFactory.List();
        }

        public override Objects.CustomerCreditMemo ProcessRecord(CustomerCreditMemo record)
        {
            var result = base.ProcessRecord(record);

            // Math.Round with 2 keeps two decimals, e.g. 12.3456 becomes 12.35; exact midpoints go
            // to the even digit by default.
            result.AmountDue = Math.Round(record.AmountDue, 2);
            result.CustomerNote = record.CustomerNote;
            result.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            // Each lookup returns an Id or null, and null is replaced by an empty string so the
            // reference is written as empty rather than left null.
            result.CustomerReference = m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            result.DateDue = record.DateDue;
            result.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            result.DiscountDate = record.DiscountDate;
            result.FreightAccountReference = m_AccountLookup.FromReference(record.FreightAccountReference).Id ?? string.Empty;
            result.FreightAmount = Math.Round(record.FreightAmount, 2);
            result.InternalNote = record.InternalNote;
            result.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
            result.ReturnAuthorization = record.ReturnAuthorization;
            result.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;
            result.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
            result.SalesTaxCodeReference = m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id ?? string.Empty;
            result.StatementNote = record.StatementNote;
            result.TermsDescription = record.TermsDescription;

            // Invoice-applied and sales-applied lines stay in separate lists so each keeps its own
            // shape in the output.
            foreach(var line in record.ApplyToInvoiceLines)
            {
                result.CustomerCreditMemoInvoiceLines.Add(GetCustomerCreditMemoInvoiceLine(line));
            }

            foreach (var line in record.ApplyToSalesLines)
            {
                result.CustomerCreditMemoSalesLines.Add(GetCustomerCreditMemoSalesLine(line));
            }

            return result;
        }

        private Objects.CustomerCreditMemoInvoiceLine GetCustomerCreditMemoInvoiceLine(CustomerCreditMemoInvoiceLine line)
        {
            // Resolved once and reused for both the invoice reference and the line reference
            // below.
            var salesInvoiceSalesLineLookupResult = m_TransactionLineLookup.FromReference(line.SalesInvoiceLineReference);
            // InvoiceReference takes two steps: the credited sales invoice line, then its
            // ParentTransactionReference through the invoice lookup; when the line does not
            // resolve (HasValue false) it is empty. SalesInvoiceLineReference takes the line
            // result's Id as is, without the empty-string default used for the other references.
            return new Objects.CustomerCreditMemoInvoiceLine()
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                InvoiceReference = !salesInvoiceSalesLineLookupResult.HasValue ? string.Empty : m_SalesInvoiceLookup.FromReference(salesInvoiceSalesLineLookupResult.Value.ParentTransactionReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = Math.Round(line.Quantity, 2),
                SalesInvoiceLineReference = salesInvoiceSalesLineLookupResult.Id,
                UnitPrice = Math.Round(line.UnitPrice, 2)
            };

        }

        /// <summary>
        /// Sales-applied lines carry a sales tax type but no invoice or invoice line reference.
        /// </summary>
        private Objects.CustomerCreditMemoSalesLine GetCustomerCreditMemoSalesLine(CustomerCreditMemoSalesLine line)
        {
            return new Objects.CustomerCreditMemoSalesLine()
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = Math.Round(line.Quantity, 2),
                SalesTaxType = line.SalesTaxType,
                UnitPrice = Math.Round(line.UnitPrice, 2),
            };
        }
    }

    public class ExportCustomerCreditMemos : BaseExportDocument 
    {
        public ExportCustomerCreditMemos()
        {
            Name = "Export Customer Credit Memos";
            // Default output file name set on construction.
            OutputFile.Value = "sage_50_us_export_customer_credit_memos.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A fresh runtime is created per run with the task's settings; this task supplies the
            // connection pointer and receives the result and counts.
            return new ExportCustomerCreditMemosRuntime()
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                DateTimeModified = DateTimeModified
            }.Run(this, progress, log, input);
        }
    }
}
