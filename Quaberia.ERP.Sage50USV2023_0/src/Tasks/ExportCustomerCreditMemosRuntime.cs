/*
 * Exports customer credit memos, extending the base document mapping with amounts, notes,
 * references and two kinds of line. Connect builds four extra lookups once the connection is up.
 * ProcessRecord resolves each SDK reference to an id through these and the inherited lookups,
 * writing an empty string when nothing matches. Money and quantity values are rounded to two
 * places with Math.Round's default round-half-to-even rule, so 1.125 becomes 1.12.
 */
using System;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportCustomerCreditMemosRuntime : BaseExportDocumentRuntime<CustomerCreditMemo, Objects.CustomerCreditMemo>
    {
        private CustomerLookup m_CustomerLookup;
        private JobLookup m_JobLookup;
        private SalesInvoiceLookup m_SalesInvoiceLookup;
        /// <summary>
        /// Resolves a sales invoice line reference; its result gives both the line id and the
        /// parent invoice.
        /// </summary>
        private SalesInvoiceSalesLineLookup m_TransactionLineLookup;

        ~ExportCustomerCreditMemosRuntime()
        {
            m_CustomerLookup = null;
            m_JobLookup = null;
            m_SalesInvoiceLookup = null;
            m_TransactionLineLookup = null;
        }

        /// <summary>
        /// The lookups need Connection.Company, so they are built only after base.Connect succeeds.
        /// </summary>
        public override bool Connect()
        {
            bool returnValue = base.Connect();
            if (returnValue)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_JobLookup = Connection.Company.JobLookup();
                m_SalesInvoiceLookup = Connection.Company.SalesInvoiceLookup();
                m_TransactionLineLookup = Connection.Company.SalesInvoiceSalesLineLookup();
            }
            return returnValue;
        }

        public override EntityList<CustomerCreditMemo> GetList()
        {
            return Connection.Company.Factories.CustomerCreditMemoFactory.List();
        }

        public override Objects.CustomerCreditMemo ProcessRecord(CustomerCreditMemo record)
        {
            // Begins with the base implementation's object and fills the memo-specific fields
            // below.
            Objects.CustomerCreditMemo quaberiaRecord = base.ProcessRecord(record);

            quaberiaRecord.AmountDue = Math.Round(record.AmountDue, 2);
            quaberiaRecord.CustomerNote = record.CustomerNote;
            quaberiaRecord.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            // ?? string.Empty writes an unresolved reference as an empty value rather than null,
            // which XmlSerializer would leave out of the element.
            quaberiaRecord.CustomerReference = m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            quaberiaRecord.DateDue = record.DateDue;
            quaberiaRecord.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            quaberiaRecord.DiscountDate = record.DiscountDate;
            quaberiaRecord.FreightAccountReference = m_AccountLookup.FromReference(record.FreightAccountReference).Id ?? string.Empty;
            quaberiaRecord.FreightAmount = Math.Round(record.FreightAmount, 2);
            quaberiaRecord.InternalNote = record.InternalNote;
            quaberiaRecord.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
            quaberiaRecord.ReturnAuthorization = record.ReturnAuthorization;
            quaberiaRecord.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;
            quaberiaRecord.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
            quaberiaRecord.SalesTaxCodeReference = m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id ?? string.Empty;
            quaberiaRecord.StatementNote = record.StatementNote;
            quaberiaRecord.TermsDescription = record.TermsDescription;

            // Lines applied to invoices and plain sales lines go to separate lists, each in SDK
            // order.
            foreach (var line in record.ApplyToInvoiceLines)
            {
                quaberiaRecord.CustomerCreditMemoInvoiceLines.Add(GetCustomerCreditMemoInvoiceLine(line));
            }

            foreach (var line in record.ApplyToSalesLines)
            {
                quaberiaRecord.CustomerCreditMemoSalesLines.Add(GetCustomerCreditMemoSalesLine(line));
            }

            return quaberiaRecord;
        }

        /// <summary>
        /// Converts a line applied to an invoice, finding the invoice through the invoice line it
        /// points at.
        /// </summary>
        private Objects.CustomerCreditMemoInvoiceLine GetCustomerCreditMemoInvoiceLine(CustomerCreditMemoInvoiceLine line)
        {
            // Looked up once and reused for both SalesInvoiceLineReference and InvoiceReference.
            SalesInvoiceSalesLineLookupResult invoiceLineReference = m_TransactionLineLookup.FromReference(line.SalesInvoiceLineReference);

            // InvoiceReference is the found line's ParentTransactionReference looked up as a sales
            // invoice and is empty when no line is found; SalesInvoiceLineReference takes the line
            // lookup's Id as returned.
            Objects.CustomerCreditMemoInvoiceLine returnValue = new Objects.CustomerCreditMemoInvoiceLine
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                InvoiceReference = invoiceLineReference.HasValue ? m_SalesInvoiceLookup.FromReference(invoiceLineReference.Value.ParentTransactionReference).Id ?? string.Empty : string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = Math.Round(line.Quantity, 2),
                SalesInvoiceLineReference = invoiceLineReference.Id,
                UnitPrice = Math.Round(line.UnitPrice, 2)
            };
            return returnValue;
        }

        /// <summary>
        /// Converts a sales line on the memo; unlike invoice lines it carries SalesTaxType and has
        /// no invoice link.
        /// </summary>
        private Objects.CustomerCreditMemoSalesLine GetCustomerCreditMemoSalesLine(CustomerCreditMemoSalesLine line)
        {
            Objects.CustomerCreditMemoSalesLine returnValue = new Objects.CustomerCreditMemoSalesLine
            {
                AccountReference = m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                JobReference = m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = Math.Round(line.Quantity, 2),
                SalesTaxType = line.SalesTaxType,
                UnitPrice = Math.Round(line.UnitPrice, 2)
            };

            return returnValue;
        }
    }
}
